/*
 * Plays music and effects through one persistent object that carries 30 AudioSource channels, with
 * all state held in static fields. The instance getter lazily runs CreateSingleInstance, which
 * builds the object, loads the sound prefab and keeps its two lists. Play by enum id looks up a
 * SoundData, and the private Play clamps its volume and hands it to the next channel: channels 0
 * to 2 rotate for music and 3 to 29 rotate for effects. The mute toggles, the fades and
 * ReleaseSelf all act on the same static channel array.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	#region ■■■■■■■■■■  Public Static Fields ■■■■■■■■■■
	private static SoundManager _instance = null;
	public static SoundManager instance 
	{
		get
		{
			if(_instance == null)
			{
				CreateSingleInstance();
			}
			return _instance;
		}
	}
	#endregion

	#region ■■■■■■■■■■  Private Fields ■■■■■■■■■■
	/// <summary>
	/// Channels below BGM_CHANNEL_COUNT carry music and the remaining 27 of the 30 carry effects;
	/// the mute loops and the wrap-around in Play depend on this split.
	/// </summary>
	private const	 int	BGM_CHANNEL_COUNT = 3;
	private const	 int	MAX_CHANNEL_COUNT = 30;
	private static   AudioSource[]		_channels;

	private static	List<SoundData>	_bgmSoundDataList;
	private static	List<SoundData>	_effectSoundDataList;

	/// <summary>
	/// Starts at 0, so the first music Play advances it to 1, and later calls go 2, 0, 1 and so on.
	/// </summary>
	private static  int		_currentBgmIndex;
	private static  int  	_currentEffectIndex;
	private static  float 	_masterVolume;
	#endregion

	#region ■■■■■■■■■■ MonoBehaviour's protected Methods ■■■■■■■■■■
	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
		DontDestroyOnLoad(transform.gameObject);
	}

	/// <summary>
	/// Raises the application quit event.
	/// </summary>
	private void OnApplicationQuit()
	{
		ReleaseSelf();
	}
	#endregion

	#region ■■■■■■■■■■■■■  Public Methods ■■■■■■■■■■■■■
	public void ReleaseSelf()
	{
		if(null != _channels)
		{
			for(int i=0 ; i<MAX_CHANNEL_COUNT ; ++i)
			{
				_channels[i] = null;
			}
			_channels = null;
		}

		if(null != _bgmSoundDataList)
		{
			foreach(SoundData data in _bgmSoundDataList)
			{
				data.ReleaseSelf();
			}
			_bgmSoundDataList.Clear();
			_bgmSoundDataList = null;
		}

		if(null != _effectSoundDataList)
		{
			foreach(SoundData data in _effectSoundDataList)
			{
				data.ReleaseSelf();
			}
			_effectSoundDataList.Clear();
			_effectSoundDataList = null;
		}
		_instance = null;
	}
	#endregion

	#region ■■■■■■■■■■■■■  Public Static Methods ■■■■■■■■■■■■■
	public static void CreateSingleInstance()
	{
		if(_instance == null)
		{
			// When an object with this name is found, only _instance is taken from it; the static
			// channels and lists are left as they are.
			GameObject go = GameObject.Find("SoundManager");
			if(null == go)
			{
				go = new GameObject("SoundManager", typeof(SoundManager));
				for(int i=0 ; i<MAX_CHANNEL_COUNT ; ++i)
				{
					go.AddComponent<AudioSource>();
				}

				_instance = go.GetComponent<SoundManager>();
				_channels = go.GetComponents<AudioSource>();
				_currentEffectIndex = BGM_CHANNEL_COUNT;

				AudioSource sourceTemp = null;
				for(int i=0 ; i<_channels.Length ; ++i)
				{
					sourceTemp = _channels[i];
					sourceTemp.playOnAwake = false;
				}
				_masterVolume = 1f;
		
				string path = "GameData/SoundData";
				// Instantiating the prefab runs SoundDataInitializer.Awake at once, so the lists
				// are filled before the next two lines read them; the object is then destroyed,
				// but the lists stay referenced here.
				GameObject soundDatas = (GameObject)Object.Instantiate( Resources.Load(path), Vector3.zero, Quaternion.identity );
				_bgmSoundDataList = soundDatas.GetComponent<SoundDataInitializer>().bgmSoundDataList;
				_effectSoundDataList = soundDatas.GetComponent<SoundDataInitializer>().effectSoundDataList;
				GameObject.Destroy(soundDatas);
			}
			else
			{
				_instance = go.GetComponent<SoundManager>();
			}
		}
	}
	#endregion

	#region ■■■■■■■■■■  Private Methods ■■■■■■■■■■
	/// <summary>
	/// Fades the out.
	/// </summary>
	/// <param name="index">Index.</param>
	private void FadeOut(int index)
	{
		StartCoroutine(RunFadeOut(_channels[index]));
	}

	public void FadeOut(AudioSource channel)
	{
		StartCoroutine(RunFadeOut(channel));
	}

	/// <summary>
	/// Runs the fade out.
	/// </summary>
	/// <returns>The fade out.</returns>
	/// <param name="channel">Channel.</param>
	private IEnumerator RunFadeOut(AudioSource channel)
	{
		// Lowers the volume by 0.05 every 0.1 seconds and stops the source once the volume reaches
		// zero; from 1.0 this takes 20 steps, about 2 seconds. The volume is left at zero, and
		// Play sets it again before the channel is reused.
		while(true)
		{
			yield return new WaitForSeconds(0.1f);

			channel.volume -= 0.05f;
			if(0.0f >= channel.volume)
			{
				channel.Stop();
				yield break;
			}
		}
	}

	/// <summary>
	/// On this instance.
	/// </summary>
	public void OnBgm()
	{
		for(int i=0 ; i<BGM_CHANNEL_COUNT ; ++i)
		{
			_channels[i].mute = false;
		}
	}

	public void StopBgm()
	{
		if(true == _channels[_currentBgmIndex].isPlaying)
		{
			FadeOut(_currentBgmIndex);
		}
	}

	/// <summary>
	/// Off this instance.
	/// </summary>
	public void OffBgm()
	{
		for(int i=0 ; i<BGM_CHANNEL_COUNT ; ++i)
		{
			_channels[i].mute = true;
		}
	}

	/// <summary>
	/// On effect.
	/// </summary>
	public void OnEffect()
	{
		for(int i=3 ; i<MAX_CHANNEL_COUNT ; ++i)
		{
			_channels[i].mute = false;
		}
	}

	/// <summary>
	/// Offs the effect.
	/// </summary>
	public void OffEffect()
	{
		for(int i=3 ; i<MAX_CHANNEL_COUNT ; ++i)
		{
			_channels[i].mute = true;
		}
	}

	/// <summary>
	/// Play the specified bgmId.
	/// </summary>
	/// <param name="bgmId">Background m identifier.</param>
	public AudioSource Play(BgmSoundId bgmId)
	{
		SoundData soundData = _bgmSoundDataList[(int)bgmId];
		return Play(soundData, soundData.loop);
	}

	/// <summary>
	/// Play the specified effectId.
	/// </summary>
	/// <param name="effectId">Effect identifier.</param>
	public AudioSource Play(EffectSoundId effectId)
	{
		SoundData soundData = _effectSoundDataList[(int)effectId];
		return Play(soundData, soundData.loop);
	}

	/// <summary>
	/// Play the specified soundData.
	/// </summary>
	/// <param name="soundData">Sound data.</param>
	public AudioSource Play(SoundData soundData)
	{
		return Play(soundData, true);
	}

	/// <summary>
	/// Play the specified soundData and loop.
	/// </summary>
	/// <param name="soundData">Sound data.</param>
	/// <param name="loop">If set to <c>true</c> loop.</param>
	private AudioSource Play(SoundData soundData, bool isLoop)
	{
		// The clip getter draws a random clip on every read, so the clip assigned below comes from
		// a second draw and may differ from the one checked here.
		if((null == soundData) || (null == soundData.clip))
		{
			return null;
		}

		// The clamp writes back into the SoundData, so an out-of-range volume such as 1.4 is
		// stored as 1.0 from then on.
		if(0.0f > soundData.volume)
		{
			soundData.volume = 0.0f;
		}
		else if(1.0f < soundData.volume)
		{
			soundData.volume = 1.0f;
		}

		AudioSource result = null;
		switch(soundData.type)
		{
		case SoundType.BGM:
		{
			// The old channel starts fading while the new track goes to the next channel, so the
			// two overlap until the fade ends.
			StopBgm();
			_currentBgmIndex = ++_currentBgmIndex < BGM_CHANNEL_COUNT ? _currentBgmIndex : 0;
			_channels[_currentBgmIndex].Stop();

			_channels[_currentBgmIndex].clip = soundData.clip;
			_channels[_currentBgmIndex].volume = _masterVolume * soundData.volume;
			_channels[_currentBgmIndex].loop = isLoop;
			_channels[_currentBgmIndex].Play();
			result = _channels[_currentBgmIndex];
			break;
		}

		case SoundType.Effect:
		{
			lock(this)
			{
				// From 29 the increment reaches 30 and wraps back to 3; when every effect channel
				// is busy, the one reused is stopped and its clip is cut short.
				_currentEffectIndex = ++_currentEffectIndex < MAX_CHANNEL_COUNT ? _currentEffectIndex : BGM_CHANNEL_COUNT;
				_channels[_currentEffectIndex].Stop();

				_channels[_currentEffectIndex].clip = soundData.clip;
				_channels[_currentEffectIndex].volume = _masterVolume * soundData.volume;
				// Effects loop by the SoundData's own flag, so the isLoop argument, including the
				// true passed by Play(SoundData), applies only to music.
				_channels[_currentEffectIndex].loop = soundData.loop;
				_channels[_currentEffectIndex].Play();
				result = _channels[_currentEffectIndex];
			}
			break;
		}
		}
		return result;
	}
	#endregion
}
