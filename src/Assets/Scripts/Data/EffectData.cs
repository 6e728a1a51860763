/*
 * Serialized description of one effect: id, length in seconds, optional animation clip,
 * time-ordered events and chained effects, read by channels as they play it.
 */
using UnityEngine;
using System.Collections.Generic;
using EasyMotion2D;

[System.Serializable]
public sealed class EffectData
{
	#region Member Variables
	[SerializeField] private EffectId				_id = EffectId.None;
	[SerializeField] private float					_length = 1f;		// 표시 시간(초)
	[SerializeField] private SpriteAnimationClip	_animationClip = null;
	[SerializeField] private List<EffectEventData>	_events = null;		// 시간 순서
	[SerializeField] private List<ChainEffectData>	_chainEffects = null;
	#endregion

	#region Properties
	public EffectId id { get { return _id; } }
	public float length
	{
		get { return _length; }
		set { _length = value; }
	}
	public SpriteAnimationClip animationClip { get { return _animationClip; } }
	public List<EffectEventData> events { get { return _events; } }
	#endregion

	/// <summary>
	/// Used by the serializer; the lists stay null unless deserialization fills them, and
	/// GetChainEffectCount then needs a filled list.
	/// </summary>
	public EffectData()
	{
	}

	/// <summary>
	/// Built for ids missing from the pool: empty lists and the default length of 1 second.
	/// </summary>
	public EffectData(EffectId id)
	{
		_id = id;
		_events = new List<EffectEventData>();
		_chainEffects = new List<ChainEffectData>();
	}

	#region Member Functions
	public int GetChainEffectCount()
	{
		return _chainEffects.Count;
	}

	public ChainEffectData GetChainEffectData(int index)
	{
		return _chainEffects[index];
	}
	#endregion
}
