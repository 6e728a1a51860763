/*
 * Immutable pairing of a tint color and a sprite render mode; isSameColor is true only when both
 * the color and the render mode are equal.
 */
using UnityEngine;

public	sealed	class	ColorEffectData
{
	private Color			_color;
	private SpriteRenderModeType		_renderMode;

	public	Color			color			{	get{ return _color; } }
	public	SpriteRenderModeType	renderMode		{	get{ return _renderMode; } }

	public ColorEffectData( Color changingColor, SpriteRenderModeType renderMode )
	{
		_color = changingColor;
		_renderMode = renderMode;
	}

	public bool isSameColor( ColorEffectData colorData )
	{
		bool		resval = false;

		if( _color.Equals( colorData.color ) && _renderMode.Equals( colorData.renderMode ) )
		{
			resval = true;
		}

		return	resval;
	}
}
