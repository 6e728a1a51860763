/*
 * Describes a colour blink on a SpriteRenderer: a duration, destination and original colours, an
 * update mode flag, the owning character controller, and an optional callback with parameters. All
 * three constructors share one Init, passing null for any callback or parameter they omit.
 * `_gapColor` is not set by any constructor and keeps its default until a consumer assigns it.
 */
using EasyMotion2D;
using UnityEngine;


public class BlinkData
{
	public	SpriteRenderer			_target;
	public	float					_duration;
	public	Color					_dstColor;
	public	Color					_orgColor;
	public	bool					_fixedUpdate;
	public 	IImageEffectCallback		_callback;
	public	CallbackParamData		_callbackParam;
	
	public Color			_gapColor;
	public CharacterBehaviorController		_characterBehaviorController;
	
	public BlinkData(SpriteRenderer target, float duration, Color dstColor, Color orgColor, bool fixedUpdate, CharacterBehaviorController characterBehaviorController)
	{
		Init(target, duration, dstColor, orgColor, fixedUpdate, characterBehaviorController, null, null);
	}
	public BlinkData(SpriteRenderer target, float duration, Color dstColor, Color orgColor, bool fixedUpdate, CharacterBehaviorController characterBehaviorController, IImageEffectCallback callback)
	{
		Init(target, duration, dstColor, orgColor, fixedUpdate, characterBehaviorController, callback, null);
	}
	public BlinkData(SpriteRenderer target, float duration, Color dstColor, Color orgColor, bool fixedUpdate, CharacterBehaviorController characterBehaviorController, IImageEffectCallback callback, CallbackParamData param)
	{
		Init(target, duration, dstColor, orgColor, fixedUpdate, characterBehaviorController, callback, param);
	}
	
	
	// Use this for initialization
	private void Init(SpriteRenderer target, float duration, Color dstColor, Color orgColor, bool fixedUpdate, CharacterBehaviorController characterBehaviorController, IImageEffectCallback callback, CallbackParamData param)
	{
		// Every field except `_gapColor` is assigned here, so a reused instance keeps its old gap
		// colour.
		_target						= target;
		_duration					= duration;
		_dstColor					= dstColor;
		_orgColor					= orgColor;
		_fixedUpdate				= fixedUpdate;
		_characterBehaviorController= characterBehaviorController;
		_callback					= callback;
		_callbackParam				= param;
	}

	public void ReleaseSelf()
	{
		_target		= null;
		if(_callbackParam!=null)
		{
			// Releases the references held inside the parameter object, while the parameter object
			// itself stays assigned to `_callbackParam`.
			_callbackParam.ReleaseSelf();
			_callback		= null;
		}
		_characterBehaviorController	= null;
	}
}
