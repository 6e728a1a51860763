/*
 * Pool of effect channels behind a lazily created singleton. The first use of instance builds a
 * manager with 20 idle channels parented under it, which GetAvailableChannel deals out
 * round-robin.
 */
using UnityEngine;
using EasyMotion2D;

public class EffectManager : MonoBehaviour
{
	#region Define
	static private int					DEFAULT_CHANNEL_COUNT	= 20;
	#endregion


	#region Member Variables
	private static EffectManager		_instance;

	private EffectChannelController[]	_channels;

	private int							_currentIndex;
	#endregion


	#region Properties
	static public EffectManager instance
	{
		get
		{
			if(null == _instance)
			{
				CreateSingleInstance(DEFAULT_CHANNEL_COUNT);
			}
			return _instance;
		}
	}
	#endregion


	#region Unity Callback
	void OnDestroy()
	{
		ReleaseSelf();
	}
	#endregion


	#region Member Functions
	public void ReleaseSelf()
	{
		_channels = null;

		// Only the current instance clears the static, so destroying any other manager leaves it
		// set.
		if(this == _instance) _instance = null;
	}

	/// <summary>
	/// 씬마다 불린다. 씬이 바뀌면 이전 씬의 매니저와 채널은 함께 파괴된다.
	/// </summary>
	static public void CreateSingleInstance(int poolSize)
	{
		// An existing instance wins, and poolSize is then ignored.
		if(null == _instance)
		{
			GameObject obj = new GameObject("EffectManager", typeof(EffectManager));
			_instance = obj.GetComponent<EffectManager>();
			_instance.CreateChannels(poolSize);
		}
	}

	private void CreateChannels(int poolSize)
	{
		_channels		= new EffectChannelController[poolSize];
		_currentIndex	= 0;

		for(int i = 0; i < poolSize; ++i)
		{
			GameObject channelObject = new GameObject("EffectChannel", typeof(SpriteRenderer), typeof(SpriteAnimation), typeof(EffectChannelController));
			_channels[i] = channelObject.GetComponent<EffectChannelController>();
			_channels[i].Init(transform);
		}
	}

	public EffectChannelController GetAvailableChannel()
	{
		// Checks each channel at most once, starting at the cursor and moving it past every
		// channel looked at: with 20 channels, cursor 18, and 18 and 19 busy, channel 0 is
		// returned and the cursor ends at 1.
		for(int i = 0; i < _channels.Length; ++i)
		{
			EffectChannelController channel = _channels[_currentIndex];
			_currentIndex++;
			if(_currentIndex >= _channels.Length) _currentIndex = 0;

			if(channel.isAvailable)
			{
				return channel;
			}
		}

		return null;
	}
	#endregion
}
