/*
 * A scene component that hands out a serialized projectile data pool and drops its reference when
 * it is destroyed.
 */
using UnityEngine;

public sealed class ProjectileCollection : MonoBehaviour
{
	public ProjectileDataPool projectilePool
	{
		get { return _projectilePool; }
	}

	[SerializeField]
	private ProjectileDataPool _projectilePool;

	private void Awake()
	{
	}

	private void OnDestroy()
	{
		_projectilePool = null;
	}
}
