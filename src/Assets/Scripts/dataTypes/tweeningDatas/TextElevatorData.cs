/*
 * Holds a string to be revealed on a bitmap-font text, with a count that starts at 0. The string
 * must not be null, since it is converted to a char array in the constructor.
 */
using EasyMotion2D;
using UnityEngine;


public class TextElevatorData
{
	public BitmapFontTextRenderer	_textRenderer;
	public	char[]				_str;
	public	int					_length;
	public	int					_count;
	public	bool				_fixedUpdate;
	public	IImageEffectCallback		_callback;
	
	public TextElevatorData(BitmapFontTextRenderer textRenderer, string str, bool fixedUpdate, IImageEffectCallback callback)
	{
		_textRenderer	= textRenderer;
		_str		 	= str.ToCharArray();
		// The length is cached once, so it matches the array taken at construction.
		_length		 	= _str.Length;
		_count		 	= 0;
		_fixedUpdate	= fixedUpdate;
		_callback 	  	= callback;
	}

	public void ReleaseSelf()
	{
		_textRenderer	= null;
		_str			= null;
		_callback		= null;
	}
}
