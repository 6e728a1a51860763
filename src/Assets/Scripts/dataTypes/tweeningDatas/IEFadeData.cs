/*
 * Describes a fade of a sprite or text toward a destination value over a duration after a delay.
 * It also carries a flag to destroy the target, an update mode flag and an optional callback with
 * parameters. Both constructors share Init, and the shorter one passes null for the callback and
 * its parameters. `_gapValue` is never set here and stays 0 until a consumer computes it.
 */
using EasyMotion2D;
using UnityEngine;


public class IEFadeData
{
	public ImageObjectType			_objectType;
	public SpriteRenderer		_targetSprite;
	public BitmapFontTextRenderer	_targetText;
	public float			_duration;
	public float			_destValue;
	public float			_delay;
	public bool				_destroy;
	public float			_gapValue;
	public bool				_fixedUpdate;
	public IImageEffectCallback			_callback;
	public CallbackParamData	_callbackParam;
	
	/// <summary>
	/// Either renderer may be null; `_objectType` decides which one a consumer uses.
	/// </summary>
	public IEFadeData(ImageObjectType objectType, SpriteRenderer sprite, BitmapFontTextRenderer text, float duration, float destValue, float delay, bool destroy, bool fixedUpdate)
	{
		Init(objectType, sprite, text, duration, destValue, delay, destroy, fixedUpdate, null, null);
	}
	public IEFadeData(ImageObjectType objectType, SpriteRenderer sprite, BitmapFontTextRenderer text, float duration, float destValue, float delay, bool destroy, bool fixedUpdate, IImageEffectCallback callback, CallbackParamData callbackParam)
	{
		Init(objectType, sprite, text, duration, destValue, delay, destroy, fixedUpdate, callback, callbackParam);
	}
	private void Init(ImageObjectType objectType, SpriteRenderer targetSprite, BitmapFontTextRenderer targetText, float duration, float destValue, float delay, bool destroy, bool fixedUpdate, IImageEffectCallback callback, CallbackParamData callbackParam)
	{
		_objectType		= objectType;
		_targetSprite	= targetSprite;
		_targetText		= targetText;
		_duration		= duration;
		_destValue		= destValue;
		_delay		    = delay;
		_destroy		= destroy;
		_fixedUpdate	= fixedUpdate;
		_callback		= callback;
		_callbackParam	= callbackParam;
	}

	/// <summary>
	/// Releases the parameter object's inner references before dropping it, then clears the
	/// callback.
	/// </summary>
	public void ReleaseSelf()
	{
		_targetSprite		= null;
		_targetText			= null;
		if(_callbackParam!=null)
		{
			_callbackParam.ReleaseSelf();
			_callbackParam	= null;
		}
		_callback		= null;
	}
}
