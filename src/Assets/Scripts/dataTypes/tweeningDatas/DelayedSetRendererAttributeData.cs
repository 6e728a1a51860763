/*
 * Records a deferred visibility and maximum-alpha change for either a sprite or a bitmap-font
 * text. Each constructor fills only one of the two targets and leaves the other null, and
 * `_objectType` is what tells a consumer which target is set.
 */
using EasyMotion2D;


public class DelayedSetRendererAttributeData
{
	public	ImageObjectType		_objectType;
	public	SpriteRenderer		_targetSprite;
	public	BitmapFontTextRenderer	_targetText;
	public	float				_alphaMax;
	public	bool				_visible;
	
	
	public DelayedSetRendererAttributeData(ImageObjectType objectType, SpriteRenderer targetSprite, float alphaMax, bool visible)
	{
		// The sprite overload passes null for the text target.
		Init(objectType, targetSprite, null, alphaMax, visible);
	}
	public DelayedSetRendererAttributeData(ImageObjectType objectType, BitmapFontTextRenderer targetText, float alphaMax, bool visible)
	{
		// The text overload passes null for the sprite target.
		Init(objectType, null, targetText, alphaMax, visible);
	}
	
	
	private void Init(ImageObjectType objectType, SpriteRenderer targetSprite, BitmapFontTextRenderer targetText, float alphaMax, bool visible)
	{
		_objectType			= objectType;
		_targetSprite		= targetSprite;
		_targetText			= targetText;
		_alphaMax			= alphaMax;
		_visible			= visible;
	}

	public void ReleaseSelf()
	{
		_targetSprite		= null;
		_targetText			= null;
	}
}
