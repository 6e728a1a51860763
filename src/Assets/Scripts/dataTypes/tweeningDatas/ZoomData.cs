/*
 * Describes a camera-style zoom toward a position by a ratio, with in-time, delay and out-time, an
 * update mode flag and an optional callback with parameters. Init is public and assigns every
 * field, so an instance can be refilled in full.
 */
using EasyMotion2D;
using UnityEngine;


public class ZoomData
{
	public	Vector3			_position;
	public	float			_ratio;
	public	float			_timeIn;
	public	float			_delay;
	public	float			_timeOut;
	public	bool			_fixedUpdate;
	public 	IImageEffectCallback	_callback;
	public	CallbackParamData	_callbackParam;
	
	public ZoomData(Vector3 position, float ratio, float timeIn, float delay, float timeOut, bool fixedUpdate)
	{
		Init(position, ratio, timeIn, delay, timeOut, fixedUpdate, null, null);
	}
	public ZoomData(Vector3 position, float ratio, float timeIn, float delay, float timeOut, bool fixedUpdate, IImageEffectCallback callback, CallbackParamData callbackParam)
	{
		Init(position, ratio, timeIn, delay, timeOut, fixedUpdate, callback, callbackParam);
	}
	public void Init(Vector3 position, float ratio, float timeIn, float delay, float timeOut, bool fixedUpdate, IImageEffectCallback callback, CallbackParamData callbackParam)
	{
		_position		= position;
		_ratio			= ratio;
		_timeIn			= timeIn;
		_delay		    = delay;
		_timeOut		= timeOut;
		_fixedUpdate	= fixedUpdate;
		_callback		= callback;
		_callbackParam	= callbackParam;
	}

	/// <summary>
	/// The parameter object is released and dropped before the callback is cleared.
	/// </summary>
	public void ReleaseSelf()
	{
		if(_callbackParam!=null)
		{
			_callbackParam.ReleaseSelf();
			_callbackParam	= null;
		}
		_callback		= null;
	}
}
