/*
 * Describes a scale of a transform to a destination scale over a duration after a delay.
 * `_gapScale` and `_count` start at their defaults and are not set by the constructor.
 */
using UnityEngine;


public class IEScaleData
{
	public	Transform		_target;
	public	float			_duration;
	public	Vector3			_destScale;
	public	float			_delay;
	public	Vector3			_gapScale;
	public	int				_count;
	public	bool			_fixedUpdate;
	
	public IEScaleData(Transform target, float duration, Vector3 destScale, float delay, bool fixedUpdate)
	{
		_target			= target;
		_duration		= duration;
		_destScale		= destScale;
		_delay 		    = delay;
		_fixedUpdate	= fixedUpdate;
	}

	public void ReleaseSelf()
	{
		_target			= null;
	}
}
