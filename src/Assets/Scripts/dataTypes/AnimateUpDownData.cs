/*
 * Holds a target transform and position with minimum, origin and maximum y levels, a step gap and
 * a state for an up-and-down animation. ReleaseSelf drops only the transform.
 */
using UnityEngine;


public class AnimateUpDownData
{
	public	Transform		_target;
	public	Vector3			_position;
	public	float			_minY;
	public	float			_orgY;
	public	float			_maxY;
	public	float			_gap;
	public	AnimateUpDownStateType	_state;
	
	public AnimateUpDownData(Transform target, Vector3 position, float minY, float orgY, float maxY, float gap, AnimateUpDownStateType state)
	{
		_target				= target;
		_position			= position;
		_minY				= minY;
		_orgY				= orgY;
		_maxY				= maxY;
		_gap				= gap;
		_state				= state;
	}


	public void ReleaseSelf()
	{
		_target				= null;
	}
}
