/*
 * Component on a prefab whose only job is to carry the serialized EffectDataPool that
 * EffectDataPool.Create reads.
 */
using UnityEngine;

public sealed class EffectDataCollection : MonoBehaviour
{
	public EffectDataPool effectDataPool
	{
		get { return _effectDataPool; }
	}

	[SerializeField]
	private EffectDataPool _effectDataPool;

	private void OnDestroy()
	{
		_effectDataPool = null;
	}
}
