/*
 * Describes a move of a transform to a destination position over a duration after a delay, with an
 * optional callback and parameters. Init is public, so an instance can be refilled. Init does not
 * touch `_objectType`, `_gapValue` or `_count`, so those keep whatever they held before.
 */
using EasyMotion2D;
using UnityEngine;


public class IEMoveData
{
	public ImageObjectType			_objectType;
	public	Transform		_target;
	public	float			_duration;
	public	Vector3			_destValue;
	public	float			_delay;
	public	Vector3			_gapValue;
	public	int				_count;
	public	bool			_fixedUpdate;
	public 	IImageEffectCallback	_callback;
	public	CallbackParamData	_callbackParam;
	
	public IEMoveData(Transform target, float duration, Vector3 destValue, float delay, bool fixedUpdate)
	{
		Init(target, duration, destValue, delay, fixedUpdate, null, null);
	}
	public IEMoveData(Transform target, float duration, Vector3 destValue, float delay, bool fixedUpdate, IImageEffectCallback callback, CallbackParamData callbackParam)
	{
		Init(target, duration, destValue, delay, fixedUpdate, callback, callbackParam);
	}
	/// <summary>
	/// Because Init is public, calling it again overwrites the target and callback fields in place.
	/// </summary>
	public void Init(Transform target, float duration, Vector3 destValue, float delay, bool fixedUpdate, IImageEffectCallback callback, CallbackParamData callbackParam)
	{
		_target			= target;
		_duration		= duration;
		_destValue		= destValue;
		_delay		    = delay;
		_fixedUpdate	= fixedUpdate;
		_callback		= callback;
		_callbackParam	= callbackParam;
	}

	/// <summary>
	/// The parameter object is released before its reference is dropped.
	/// </summary>
	public void ReleaseSelf()
	{
		_target			= null;
		_callback		= null;
		if(_callbackParam!=null)
		{
			_callbackParam.ReleaseSelf();
			_callbackParam	= null;
		}
	}
}
