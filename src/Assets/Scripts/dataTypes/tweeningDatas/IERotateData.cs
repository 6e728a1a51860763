/*
 * Describes a rotation of a transform to a destination angle over a duration after a delay.
 * `_gapValue` and `_count` start at 0 and are not set by the constructor.
 */
using UnityEngine;


public class IERotateData
{
	public	Transform		_target;
	public	float			_duration;
	public	float			_destValue;
	public	float			_delay;
	public	float			_gapValue;
	public	int				_count;
	public	bool			_fixedUpdate;
	
	public IERotateData(Transform target, float duration, float destValue, float delay, bool fixedUpdate)
	{
		_target			= target;
		_duration		= duration;
		_destValue		= destValue;
		_delay		    = delay;
		_fixedUpdate	= fixedUpdate;
	}

	public void ReleaseSelf()
	{
		_target			= null;
	}
}
