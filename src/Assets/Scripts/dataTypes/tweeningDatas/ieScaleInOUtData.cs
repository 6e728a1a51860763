/*
 * Describes a repeating scale pulse of a transform between a minimum and a maximum scale. It uses
 * separate growth and shrink steps and an update mode flag. The direction flag `_dir` starts false
 * on every construction.
 */
using EasyMotion2D;
using UnityEngine;


public class IEScaleInOutData
{
	public	Transform		_target;
	public	float			_minScale;
	public	float			_maxScale;
	public	float			_increaseGapValue;
	public	float			_decreaseGapValue;
	public	bool			_fixedUpdate;
	
	/// <summary>
	/// Current pulse direction; Init always resets it to false.
	/// </summary>
	public bool				_dir;
	
	
	public IEScaleInOutData(Transform target, float minScale, float maxScale, float increaseGapValue, float decreaseGapValue, bool fixedUpdate)
	{
		Init(target, minScale, maxScale, increaseGapValue, decreaseGapValue, fixedUpdate);
	}
	
	
	// Use this for initialization
	private void Init(Transform target, float minScale, float maxScale, float increaseGapValue, float decreaseGapValue, bool fixedUpdate)
	{
		_target				= target;
		_minScale			= minScale;
		_maxScale			= maxScale;
		_increaseGapValue	= increaseGapValue;
		_decreaseGapValue	= decreaseGapValue;
		_fixedUpdate		= fixedUpdate;
		_dir				= false;
	}
	
	public void ReleaseSelf()
	{
		_target		= null;
	}
}
