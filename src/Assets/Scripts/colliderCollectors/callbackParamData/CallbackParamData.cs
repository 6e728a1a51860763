/*
 * Bundles the arguments passed along with an image-effect callback: a handle type, an optional
 * CRObject and an optional indirect callback. Every constructor funnels into one private Init, and
 * the omitted parts are left null.
 */
using EasyMotion2D;
using UnityEngine;


public class CallbackParamData
{
	public CallbackHandleType _type;
	public CRObject			_object;
	public IImageEffectCallback	_indirectCallback;
	
	
	public CallbackParamData(CallbackHandleType type)
	{
		Init(type, null, null);
	}
	public CallbackParamData(CallbackHandleType type, CRObject obj)
	{
		Init(type, obj, null);
	}
	public CallbackParamData(CallbackHandleType type, CRObject obj, IImageEffectCallback indirectCallback)
	{
		Init(type, obj, indirectCallback);
	}
	public CallbackParamData(IImageEffectCallback indirectCallback)
	{
		// With only an indirect callback given, the type defaults to CallbackHandleType.ETC.
		Init(CallbackHandleType.ETC, null, indirectCallback);
	}
	public CallbackParamData(IImageEffectCallback indirectCallback, CallbackHandleType type)
	{
		Init(type, null, indirectCallback);
	}
	

	private void Init(CallbackHandleType type, CRObject obj, IImageEffectCallback indirectCallback)
	{
		_type				= type;
		_object				= obj;
		_indirectCallback	= indirectCallback;
	}
	

	/// <summary>
	/// Clears the object references but keeps `_type`, so the type can still be read afterwards.
	/// </summary>
	public void ReleaseSelf()
	{
		_object				= null;
		_indirectCallback	= null;
	}
}
