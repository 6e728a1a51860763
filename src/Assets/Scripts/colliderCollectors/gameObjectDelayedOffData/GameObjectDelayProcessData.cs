/*
 * Holds a delay, a GameObject and a process type for a deferred operation on that object.
 * ReleaseSelf drops the object reference only.
 */
using UnityEngine;


public class GameObjectDelayProcessData
{
	public	float			_delay;
	public	GameObject		_gameObject;
	public	GameObjectDelayProcessType	_processType;


	public GameObjectDelayProcessData(float delay, GameObject gameObject, GameObjectDelayProcessType processType)
	{
		_delay				= delay;
		_gameObject			= gameObject;
		_processType		= processType;
	}


	public void ReleaseSelf()
	{
		_gameObject			= null;
	}
}
