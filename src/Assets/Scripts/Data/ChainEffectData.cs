/*
 * Serialized link to an effect that a playing channel starts once its elapsed time reaches
 * delayTime.
 */
using UnityEngine;

[System.Serializable]
public sealed class ChainEffectData
{
	[SerializeField] private float		_delayTime;		// 앞 이펙트 시작부터
	[SerializeField] private EffectData	_effectData;

	public float delayTime { get { return _delayTime; } }
	public EffectData effectData { get { return _effectData; } }
}
