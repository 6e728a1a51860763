/*
 * Extends a compound sprite with a list of background renderers that fade together with it. On
 * fade in, each background goes to the alpha set at construction rather than the requested target.
 * On fade out, each goes to zero. The background fades are queued before the base object's own
 * fade.
 */
using System.Collections.Generic;
using UnityEngine;

/*
 * 배경 뭉치가 있는 CompoundSprite 오브젝트를 화면에 제어함.
 */
public class CompoundSpriteBG : CompoundSprite
{
	protected List<EasyMotion2D.SpriteRenderer> _bgSprites;
	/// <summary>
	/// Target alpha for every background on fade in, independent of the destValue passed to FadeIn.
	/// </summary>
	protected float _bgAlpha;
	
	public CompoundSpriteBG(float bgAlpha) : base()
	{
		_bgAlpha = bgAlpha;
		_bgSprites = new List<EasyMotion2D.SpriteRenderer>();
	}
	
	public CompoundSpriteBG(float bgAlpha, Transform parent) : base(parent)
	{
		_bgAlpha = bgAlpha;
		_bgSprites = new List<EasyMotion2D.SpriteRenderer>();
	}
	
	/// <summary>
	/// Hides the base method rather than overriding it, so backgrounds are cleared only when called
	/// through this type.
	/// </summary>
	new public void ReleaseSelf()
	{
		if(_bgSprites != null) {
			for(int ii = _bgSprites.Count, jj = 0; jj < ii; jj++) {
				if(_bgSprites[jj] != null) {
					_bgSprites[jj].Clear();
					_bgSprites[jj] = null;
				}
			}
			_bgSprites = null;
		}
		
		base.ReleaseSelf();
	}

	/// <summary>
	/// Must come before ReleaseSelf, which sets the list to null.
	/// </summary>
	public void AddBg(EasyMotion2D.SpriteRenderer renderer)
	{
		_bgSprites.Add(renderer);
	}
	
	override public void FadeIn(float duration, float destValue, float delay)
	{
		foreach(EasyMotion2D.SpriteRenderer renderer in _bgSprites) {
			IEFadeData data = new IEFadeData(ImageObjectType.Sprite, renderer, null, duration, _bgAlpha, delay, false, true);
			ImageEffect.instance.FadeIn(data);
		}
		
		base.FadeIn(duration, destValue, delay);
	}
	
	override public void FadeOut(float duration, float destValue, float delay, bool destroy)
	{
		foreach(EasyMotion2D.SpriteRenderer renderer in _bgSprites) {
			// The destroy flag is passed on, so the backgrounds share the base object's fate.
			IEFadeData data = new IEFadeData(ImageObjectType.Sprite, renderer, null, duration, 0.0f, delay, destroy, true);
			ImageEffect.instance.FadeOut(data);
		}
		
		base.FadeOut(duration, destValue, delay, destroy);
	}
}
