/*
 * One timed event of an effect: its type, Collision by default, and seconds from the effect's
 * start.
 */
using UnityEngine;

[System.Serializable]
public sealed class EffectEventData
{
	[SerializeField] private float				_time;		// 이펙트 시작부터(초)
	[SerializeField] private CherryEventType	_eventType = CherryEventType.Collision;

	public float time { get { return _time; } }
	public CherryEventType eventType { get { return _eventType; } }
}
