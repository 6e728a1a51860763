/*
 * Describes a colour flash on a bitmap-font text between a destination colour and an original
 * colour over a duration, with an update mode flag. `_gapColor` and `_count` are not set by the
 * constructor and start at their defaults, so the consumer fills them in. ReleaseSelf drops only
 * the text reference.
 */
using EasyMotion2D;
using UnityEngine;


public class TextWarningFXData
{
	public BitmapFontTextRenderer		_target;
	public float			_duration;
	public Color			_dstColor;
	public Color			_orgColor;
	public Color			_gapColor;
	public bool				_fixedUpdate;
	public int				_count;
	
	public TextWarningFXData(BitmapFontTextRenderer target, float duration, Color dstColor, Color orgColor, bool fixedUpdate)
	{
		Init(target, duration, dstColor, orgColor, fixedUpdate);
	}
	/// <summary>
	/// The colours and duration are stored as given; nothing here checks that the duration is
	/// positive.
	/// </summary>
	private void Init(BitmapFontTextRenderer target, float duration, Color dstColor, Color orgColor, bool fixedUpdate)
	{
		_target			= target;
		_duration		= duration;
		_dstColor		= dstColor;
		_orgColor		= orgColor;
		_fixedUpdate	= fixedUpdate;
	}

	public void ReleaseSelf()
	{
		_target			= null;
	}
}
