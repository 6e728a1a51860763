/*
 * One pooled effect player that plays an EffectData, fires its timed events to a listener, starts
 * its chained effects on other free channels and hands itself back once the effect's length has
 * passed. EffectManager creates each channel and calls Init; Play starts it, Update drives it each
 * frame while busy, and Reset hides it, deactivates it and marks it available. A fade can run on
 * top and may end in Reset.
 */
using UnityEngine;
using System.Collections.Generic;
using EasyMotion2D;

public sealed class EffectChannelController : MonoBehaviour
{
	#region Define
	/// <summary>
	/// Seconds for a full fade: speed is 1 / 0.2 = 5 alpha per second, so a 60 fps frame of about
	/// 0.0167 s moves alpha by about 0.083.
	/// </summary>
	static private float				FADE_TIME	= 0.2f;
	#endregion

	#region Member Variables
	private EffectData					_data;
	private IEffectListener				_listener;

	private Transform					_selfTransform;
	private Transform					_poolTransform;
	private Transform					_parent;

	private SpriteRenderer				_renderer;
	private SpriteAnimation				_spriteAnimation;

	/// <summary>
	/// True while idle in the pool; EffectManager hands out only channels where this is true.
	/// </summary>
	private bool						_isAvailable;
	private float						_passedTime;
	private int							_eventIndex;
	private int							_chainIndex;

	private float						_fadeSpeed;
	private bool						_isResetAfterFade;
	#endregion

	#region Properties
	public bool isAvailable { get { return _isAvailable; } }
	public float passedTime
	{
		get { return _passedTime; }
		set { _passedTime = value; }
	}
	public Transform selfTransform { get { return _selfTransform; } }
	#endregion

	#region Unity Callback
	void Awake()
	{
		_selfTransform = transform;
		_renderer = GetComponent<SpriteRenderer>();
		_spriteAnimation = GetComponent<SpriteAnimation>();
		_isAvailable = true;
	}

	void Update()
	{
		if(_isAvailable) return;

		float deltaTime = Time.deltaTime;
		_passedTime += deltaTime;

		if(0f != _fadeSpeed)
		{
			UpdateFade(deltaTime);
			// A fade-out with reset may have just returned the channel to the pool and nulled
			// _data.
			if(_isAvailable) return;
		}

		List<EffectEventData> events = _data.events;
		// Events must be in time order, since the walk stops at the first future one; several due
		// in one frame all fire, e.g. events at 0.1 and 0.15 both fire when passedTime reaches
		// 0.16.
		while(_eventIndex < events.Count && events[_eventIndex].time <= _passedTime)
		{
			CherryEventType eventType = events[_eventIndex].eventType;
			_eventIndex++;
			SendEvent(eventType);
			// The listener may have reset this channel inside the event; stop before touching the
			// cleared _data.
			if(_isAvailable) return;
		}

		int chainCount = _data.GetChainEffectCount();
		while(_chainIndex < chainCount && _data.GetChainEffectData(_chainIndex).delayTime <= _passedTime)
		{
			ShowChainEffect(_data.GetChainEffectData(_chainIndex));
			_chainIndex++;
		}

		// Once the length is reached, chained effects not yet due start at once, End goes to the
		// listener, and the channel returns to the pool.
		if(_passedTime >= _data.length)
		{
			for(; _chainIndex < chainCount; ++_chainIndex)
			{
				ShowChainEffect(_data.GetChainEffectData(_chainIndex));
			}

			SendEvent(CherryEventType.End);
			Reset();
		}
	}

	void OnDestroy()
	{
		ReleaseSelf();
	}
	#endregion

	#region Member Functions
	public void ReleaseSelf()
	{
		_data = null;
		_listener = null;
		_parent = null;
		_poolTransform = null;
		_renderer = null;
		_spriteAnimation = null;
	}

	/// <summary>
	/// EffectManager가 채널을 만들 때 한 번 부른다.
	/// </summary>
	public void Init(Transform poolTransform)
	{
		// Awake must have run first, since Reset uses the cached transform and animation; Reset
		// parents the channel under poolTransform and deactivates it.
		_poolTransform = poolTransform;
		Reset();
	}

	/// <summary>
	/// parent가 있으면 position은 parent 기준 위치.
	/// </summary>
	public void Play(EffectData data, Vector3 position, Vector3 scale, int depth, Transform parent, IEffectListener listener)
	{
		// Reactivate first: Reset deactivated the object, and Update runs only while it is active.
		gameObject.SetActiveRecursively(true);

		_data = data;
		_listener = listener;
		_parent = parent;

		_isAvailable = false;
		_passedTime = 0f;
		_eventIndex = 0;
		_chainIndex = 0;
		_fadeSpeed = 0f;
		_isResetAfterFade = false;

		// With a parent the position is local to it; ShowChainEffect relies on this when it passes
		// on a parented channel's local position.
		if(null != parent)
		{
			_selfTransform.parent = parent;
			_selfTransform.localPosition = position;
		}
		else
		{
			_selfTransform.position = position;
		}
		_selfTransform.localScale = scale;

		_renderer.depth = depth;
		_renderer.color = Color.white;

		// A null clip leaves nothing animated, but the timer, events and end still run.
		_spriteAnimation.Clear();
		if(null != data.animationClip)
		{
			_spriteAnimation.AddClip(data.animationClip);
			_spriteAnimation.Play(data.animationClip.name);
		}
	}

	public void Reset()
	{
		_isAvailable = true;

		_data = null;
		_listener = null;
		_parent = null;

		_passedTime = 0f;
		_fadeSpeed = 0f;

		_spriteAnimation.StopAll();
		_spriteAnimation.Clear();

		_selfTransform.parent = _poolTransform;
		_selfTransform.position = Values.HIDE_POSITION;
		_selfTransform.localEulerAngles = Vector3.zero;
		_selfTransform.localScale = Vector3.one;

		gameObject.SetActiveRecursively(false);
	}

	public void FadeIn()
	{
		_fadeSpeed = 1f / FADE_TIME;
		_isResetAfterFade = false;
	}

	public void FadeOut(bool isReset)
	{
		_fadeSpeed = -1f / FADE_TIME;
		_isResetAfterFade = isReset;
	}

	private void UpdateFade(float deltaTime)
	{
		Color color = _renderer.color;
		color.a += _fadeSpeed * deltaTime;

		if(1f <= color.a)
		{
			color.a = 1f;
			_fadeSpeed = 0f;
		}
		else if(0f >= color.a)
		{
			color.a = 0f;
			_fadeSpeed = 0f;
		}
		_renderer.color = color;

		if(0f == color.a && _isResetAfterFade)
		{
			Reset();
		}
	}

	private void SendEvent(CherryEventType eventType)
	{
		if(null == _listener) return;

		CherryAnimationEvent evt = new CherryAnimationEvent(0, _passedTime, eventType);
		evt.position = _selfTransform.position;
		_listener.ReceiveEffectEvent(evt, this, _parent);
	}

	private void ShowChainEffect(ChainEffectData chainData)
	{
		EffectChannelController channel = EffectManager.instance.GetAvailableChannel();
		if(null == channel) return;

		Vector3 position = _selfTransform.position;
		if(null != _parent) position = _selfTransform.localPosition;

		channel.Play(chainData.effectData, position, _selfTransform.localScale, _renderer.depth, _parent, _listener);
	}
	#endregion
}
