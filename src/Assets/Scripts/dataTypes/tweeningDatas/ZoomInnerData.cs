/*
 * Describes a zoom inside a width and height area around a position. It uses separate move and
 * zoom factor vectors, in-time, delay and out-time, an update mode flag and an optional callback
 * with parameters. Both constructors share the public Init, and the shorter one passes null for
 * the callback and its parameters. Every field is assigned by Init, so reuse leaves nothing stale.
 */
using EasyMotion2D;
using UnityEngine;


public class ZoomInnerData
{
	public	float			_width;
	public	float			_height;
	public	Vector3			_position;
	public	Vector2			_moveFactor;
	public	Vector2			_zoomFactor;
	public	float			_timeIn;
	public	float			_delay;
	public	float			_timeOut;
	public	bool			_fixedUpdate;
	public 	IImageEffectCallback	_callback;
	public	CallbackParamData	_callbackParam;
	
	public ZoomInnerData(float width, float height, Vector3 position, Vector2 moveFactor, Vector2 zoomFactor, float timeIn, float delay, float timeOut, bool fixedUpdate)
	{
		Init(width, height, position, moveFactor, zoomFactor, timeIn, delay, timeOut, fixedUpdate, null, null);
	}
	public ZoomInnerData(float width, float height, Vector3 position, Vector2 moveFactor, Vector2 zoomFactor, float timeIn, float delay, float timeOut, bool fixedUpdate, IImageEffectCallback callback, CallbackParamData callbackParam)
	{
		Init(width, height, position, moveFactor, zoomFactor, timeIn, delay, timeOut, fixedUpdate, callback, callbackParam);
	}
	/// <summary>
	/// Init assigns all eleven fields, so calling it again fully replaces earlier values.
	/// </summary>
	public void Init(float width, float height, Vector3 position, Vector2 moveFactor, Vector2 zoomFactor, float timeIn, float delay, float timeOut, bool fixedUpdate, IImageEffectCallback callback, CallbackParamData callbackParam)
	{
		_width			= width;
		_height			= height;
		_position		= position;
		_moveFactor		= moveFactor;
		_zoomFactor		= zoomFactor;
		_timeIn			= timeIn;
		_delay		    = delay;
		_timeOut		= timeOut;
		_fixedUpdate	= fixedUpdate;
		_callback		= callback;
		_callbackParam	= callbackParam;
	}

	/// <summary>
	/// Releases the parameter object's inner references before dropping it.
	/// </summary>
	public void ReleaseSelf()
	{
		_callback		= null;
		if(_callbackParam!=null)
		{
			_callbackParam.ReleaseSelf();
			_callbackParam	= null;
		}
	}
}
