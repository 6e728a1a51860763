/*
 * Describes one effect to spawn, with an id, an offset and a listener, and places it on a free
 * pooled channel. Effect data is looked up by id on construction or lazily on first Show. The
 * world-space Show mirrors the offset by direction and scale; the parented Show works in the
 * parent's local space and layers from the parent's renderer depth.
 */
using UnityEngine;
using EasyMotion2D;

[System.Serializable]
public sealed class EffectExecuter
{
	#region Member Variables
	[SerializeField] private EffectId	_effectId = EffectId.None;
	[SerializeField] private float		_offsetX;
	[SerializeField] private float		_offsetY;
	[SerializeField] private bool		_isAttachingParent;

	private EffectData					_effectData;
	private IEffectListener				_listener;
	#endregion

	#region Properties
	public IEffectListener listener { set { _listener = value; } }
	public bool isAttachingParent
	{
		get { return _isAttachingParent; }
		set { _isAttachingParent = value; }
	}
	public float offsetY { set { _offsetY = value; } }
	#endregion

	/// <summary>
	/// Left for serialization; _effectData stays null until Init or the first Show loads it.
	/// </summary>
	public EffectExecuter()
	{
	}

	public EffectExecuter(EffectId effectId, float offsetX = 0f, float offsetY = 0f)
	{
		_effectId = effectId;
		_offsetX = offsetX;
		_offsetY = offsetY;

		Init();
	}

	#region Member Functions
	public void Init()
	{
		_effectData = EffectDataPool.instance.GetEffectData(_effectId);
	}

	public void ReleaseSelf()
	{
		_effectData = null;
		_listener = null;
	}

	public EffectChannelController Show(Vector3 position, Vector3 scale, int direction, int depth)
	{
		return Show(position, scale, direction, depth, _listener);
	}

	public EffectChannelController Show(Vector3 position, Vector3 scale, int direction, int depth, IEffectListener listener)
	{
		if(null == _effectData) Init();

		EffectChannelController channel = EffectManager.instance.GetAvailableChannel();
		// Null when every pooled channel is busy; callers must handle that.
		if(null == channel) return null;

		Vector3 effectScale = scale;
		// The sign comes only from direction, and the offsets scale with it: offsetX 10, scale.x 2
		// and direction -1 give scale.x -2 and shift x by -20, mirroring the offset.
		effectScale.x = Mathf.Abs(scale.x) * direction;

		Vector3 effectPosition = position;
		effectPosition.x += _offsetX * effectScale.x;
		effectPosition.y += _offsetY * effectScale.y;

		channel.Play(_effectData, effectPosition, effectScale, depth, null, listener);
		return channel;
	}

	public EffectChannelController Show(Vector3 position, int direction, int depth)
	{
		return Show(position, Vector3.one, direction, depth, _listener);
	}

	public EffectChannelController Show(Vector3 position, int direction, int depth, IEffectListener listener)
	{
		return Show(position, Vector3.one, direction, depth, listener);
	}

	public EffectChannelController Show(Vector3 localPosition, Transform parent)
	{
		return Show(localPosition, parent, _listener);
	}

	/// <summary>
	/// parent에 붙여서 표시한다. localPosition은 parent 기준.
	/// </summary>
	public EffectChannelController Show(Vector3 localPosition, Transform parent, IEffectListener listener)
	{
		if(null == _effectData) Init();

		EffectChannelController channel = EffectManager.instance.GetAvailableChannel();
		if(null == channel) return null;

		Vector3 effectPosition = localPosition;
		// Here the offsets are added unscaled, in the parent's local space.
		effectPosition.x += _offsetX;
		effectPosition.y += _offsetY;

		int depth = 0;
		// parent must not be null, as it is dereferenced here; without a SpriteRenderer on it the
		// depth stays 0.
		SpriteRenderer parentRenderer = parent.GetComponent<SpriteRenderer>();
		if(null != parentRenderer) depth = parentRenderer.depth - 1;

		channel.Play(_effectData, effectPosition, Vector3.one, depth, parent, listener);
		return channel;
	}
	#endregion
}
