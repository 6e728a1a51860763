/*
 * Describes a repeating alpha pulse on a sprite or text between a minimum and a maximum value. It
 * uses separate increase and decrease steps, and `_dir` starts true.
 */
using EasyMotion2D;
using UnityEngine;


public class IEFadeInOutData
{
	public	ImageObjectType			_objectType;
	public	SpriteRenderer		_targetSprite;
	public	BitmapFontTextRenderer	_targetText;
	public	float			_increaseGapValue;
	public	float			_decreaseGapValue;
	public	float			_maxValue;
	public	float			_minValue;
	public	bool			_fixedUpdate;
	
	/// <summary>
	/// Current pulse direction; Init always resets it to true, the opposite of the scale pulse's
	/// starting value.
	/// </summary>
	public bool				_dir;
	
	
	public IEFadeInOutData(ImageObjectType objectType, SpriteRenderer targetSprite, BitmapFontTextRenderer targetText, float increaseGapValue, float decreaseGapValue, float maxValue, float minValue, bool fixedUpdate)
	{
		Init(objectType, targetSprite, targetText, increaseGapValue, decreaseGapValue, maxValue, minValue, fixedUpdate);
	}
	
	
	// Use this for initialization
	private void Init(ImageObjectType objectType, SpriteRenderer targetSprite, BitmapFontTextRenderer targetText, float increaseGapValue, float decreaseGapValue, float maxValue, float minValue, bool fixedUpdate)
	{
		_objectType			= objectType;
		_targetSprite		= targetSprite;
		_targetText			= targetText;
		_increaseGapValue	= increaseGapValue;
		_decreaseGapValue	= decreaseGapValue;
		_fixedUpdate		= fixedUpdate;
		_maxValue			= maxValue;
		_minValue			= minValue;
		_dir				= true;
	}
	
	public void ReleaseSelf()
	{
		_targetSprite		= null;
		_targetText			= null;
	}
}
