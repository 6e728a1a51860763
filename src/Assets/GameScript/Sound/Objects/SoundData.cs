/*
 * Holds one serialized sound entry: its type, loop flag, volume and a set of clips, with one clip
 * picked at random on each read of clip.
 */
using UnityEngine;

[System.Serializable()]
public class SoundData
{
	[SerializeField]
	private AudioClip[]	_clips;
	public AudioClip clip
	{
		get { return SelectClip(); }
	}

	[SerializeField]
	private SoundType	_type;
	public SoundType type
	{
		get { return _type; }
		set { _type = value; }
	}

	[SerializeField]
	private bool 		_loop;
	public bool loop
	{
		get		{ return _loop;  }
		set		{ _loop = value; }
	}

	[SerializeField]
	private float		_volume = 1f;
	public float volume
	{
		get 	{ return _volume;  }
		set		{ _volume = value; }
	}

	/// <summary>
	/// Releases the self.
	/// </summary>
	public void ReleaseSelf()
	{
		if(null != _clips)
		{
			for(int i=0 ; i<_clips.Length ; ++i)
			{
				_clips[i] = null;
			}
			_clips = null;
		}
	}

	/// <summary>
	/// Selects the clip.
	/// </summary>
	/// <returns>The clip.</returns>
	public AudioClip SelectClip()
	{
		if((null == _clips) || (0 == _clips.Length))
		{
			return null;
		}
		int random = _clips.Length;
		// The int overload of Random.Range excludes the upper bound, so three clips give an index
		// of 0, 1 or 2.
		int index = Random.Range(0, random);
		return _clips[index];
	}
}
