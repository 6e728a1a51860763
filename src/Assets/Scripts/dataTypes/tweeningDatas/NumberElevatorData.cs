/*
 * Describes a number counting from a start value to a destination value by a step, shown on a
 * bitmap-font text with a prefix and suffix around it. It also carries an update mode flag and an
 * optional callback. ReleaseSelf drops every reference, the two strings included.
 */
using EasyMotion2D;
using UnityEngine;


public class NumberElevatorData
{
	public BitmapFontTextRenderer	_textRenderer;
	public	int					_startNumber;
	public	int					_destNumber;
	public	int					_increase;
	public	string				_prefix;
	public	string				_surfix;
	public	bool				_fixedUpdate;
	public	IImageEffectCallback		_callback;
	
	public NumberElevatorData(BitmapFontTextRenderer textRenderer, int startNumber, int destNumber, int increase, string prefix, string surfix, bool fixedUpdate, IImageEffectCallback callback)
	{
		_textRenderer	= textRenderer;
		_startNumber    = startNumber;
        _destNumber     = destNumber;
        _increase       = increase;
		_prefix 		= prefix;
		_surfix 		= surfix;
		_fixedUpdate	= fixedUpdate;
		_callback	 	= callback;
	}

	public void ReleaseSelf()
	{
		_textRenderer	= null;
		_callback		= null;
		_prefix			= null;
		_surfix			= null;
	}
}
