/*
 * Describes one animation event: its frame, its type and the sounds attached to it. The owning
 * animation data fills in delayTime during Init, and position is set at runtime.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public sealed class CherryAnimationEvent
{
	public CherryAnimationEvent( int frame, float delayTime, CherryEventType eventType )
	{
		_frame = frame;
		_delayTime = delayTime;
		_eventType = eventType;
	}

	public void ReleaseSelf()
	{
		if( null != _soundDataList )
		{
			foreach( SoundData soundData in _soundDataList ) soundData.ReleaseSelf();
			_soundDataList.Clear();
			_soundDataList = null;
		}
	}

	#region SerializeField
	[SerializeField]
	private int _frame;
	/// <summary>
	/// An event built from serialized data with no type chosen counts as an End event.
	/// </summary>
	[SerializeField]
	private CherryEventType _eventType = CherryEventType.End;
	[SerializeField]
	private List<SoundData> _soundDataList = null;
	#endregion

	/// <summary>
	/// Neither of these fields is serialized; they hold runtime values only.
	/// </summary>
	private float _delayTime;
	private Vector3 _position;

	public int frame { get { return _frame; } }
	public float delayTime
	{
		get { return _delayTime; }
		set { _delayTime = value; }
	}
	public CherryEventType eventType { get { return _eventType; } }
	public Vector3 position { get { return _position; } set { _position = value; } }
	public List<SoundData> soundDataList { get { return _soundDataList; } }
}
