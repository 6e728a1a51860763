/*
 * Wraps a sprite animation clip together with its frame events. Init derives the total frame count
 * and gives each event a delay measured in seconds from the event before it. For Default, Once and
 * ClampForever wrap modes, Init also appends an End event on the last frame. ReleaseSelf drops the
 * clip and releases every event.
 */
using UnityEngine;
using System.Collections.Generic;
using EasyMotion2D;

[System.Serializable]
public class CherryAnimationData
{
	public void ReleaseSelf()
	{
		_animationClip = null;
		if( null != _events )
		{
			foreach( CherryAnimationEvent eventData in _events ) eventData.ReleaseSelf();
			_events.Clear();
			_events = null;
		}
	}

	#region Serialize
	[SerializeField]
	protected SpriteAnimationClip _animationClip = null;
	[SerializeField]
	private SpriteRenderModeType _renderMode = SpriteRenderModeType.Additive;
	[SerializeField]
	protected List<CherryAnimationEvent> _events = null;
	[SerializeField]
	protected int _startFrame;
	[SerializeField]
	protected bool _isSmooth = false;
	[SerializeField]
	protected bool _isBottom = false;
	[SerializeField]
	protected bool _isFadeOut = false;
	[SerializeField]
	protected bool _isBackParent = false;
	#endregion

	/// <summary>
	/// This is not serialized; Init computes it and it stays 0 when the clip is null, which makes
	/// GetDelayTime return 0.
	/// </summary>
	protected int _totalFrame = 0;

	public SpriteAnimationClip animationClip { get { return _animationClip; } }
	public SpriteRenderModeType renderMode { get { return _renderMode; } }
	public List<CherryAnimationEvent> events { get { return _events; } }
	public bool isSmooth { get { return _isSmooth; } }
	public bool isBottom { get { return _isBottom; } set { _isBottom = value; } }
	public bool isFadeOut { get { return _isFadeOut; } }
	public bool isBackParent { get { return _isBackParent; } }
	public int startFrame { get { return _startFrame; } }
	public int totalFrame { get { return _totalFrame; } }

	public void Init()
	{
		if( null == _animationClip ) // text mesh의 경우 animationclip이 null이다.
		{
			return;
		}
		
		// This truncates after adding one, so a 1.0 s clip at 30 fps gives 31 frames.
		_totalFrame = (int)( _animationClip.length * _animationClip.frameRate + 1 );
		
		float previousDelay = 0f;
		int previous = 0;
		int tempFrame = 0;
		// Events are taken in list order, and each delay covers the gap from the previous entry's
		// frame. An event listed with a lower frame than the one before gets a non-positive gap
		// and a 0 delay.
		foreach( CherryAnimationEvent eventData in _events )
		{
			tempFrame = eventData.frame - previous;
			
			previousDelay = GetDelayTime( tempFrame );
			
			previous = eventData.frame;
			eventData.delayTime = previousDelay;
		}
		
		// Event Type에 CherryEventType.End를 넣어줌
		WrapMode wrapMode = _animationClip.wrapMode;
		switch( wrapMode )
		{
		case WrapMode.Default:
		case WrapMode.Once:
		case WrapMode.ClampForever:
			// An End event is only added when there is more than one frame. With 31 frames and a
			// last event at frame 20, the gap is 10 frames and the delay is 1.0*10/31, about 0.32
			// s.
			if( 1 < _totalFrame )
			{
				int lastFrame = _totalFrame - 1;
				tempFrame = lastFrame - previous;
				previousDelay = GetDelayTime( tempFrame );
				CherryAnimationEvent endEventData = new CherryAnimationEvent( lastFrame, previousDelay, CherryEventType.End ); 
				_events.Add( endEventData );
			}
			break;
		}
	}

	public float GetDelayTime( int frame )
	{
		if( 0 == _totalFrame || 0 >= frame )  return 0f;
		// Frames are turned into seconds in proportion to the clip length over the total frame
		// count.
		return _animationClip.length * frame / _totalFrame;
	}
}
