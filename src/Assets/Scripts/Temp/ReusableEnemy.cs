/*
 * Holds one pooled enemy's busy flag, Transform and behaviour controller; ReleaseSelf drops both
 * references but leaves _busy unchanged.
 */
using UnityEngine;

public class EnemyReusable
{
	public bool _busy;
	public Transform _transform;
	public CharacterBehaviorController _characterBehaviorController;

	public EnemyReusable(bool busy, Transform transform, CharacterBehaviorController characterBehaviorController)
	{
		_busy = busy;
		_transform = transform;
		_characterBehaviorController = characterBehaviorController;
	}

	public void ReleaseSelf()
	{
		_transform = null;
		_characterBehaviorController = null;
	}
}
