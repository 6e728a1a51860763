/*
 * Groups sprite renderers (in the base class's _objects list) with bitmap-font text renderers so
 * they can be shown, hidden, faded and released as one unit. Both constructors create the text
 * list, so the add, remove and clear methods can be used right after construction. Visibility
 * changes apply to sprites and texts alike, but the fade calls send only sprites to ImageEffect,
 * one request per sprite.
 */
using UnityEngine;
using System.Collections.Generic;

/*
 * 여러 스프라이트나 텍스트로 이루어진 오브젝트를 화면에 제어함
 */
public class CompoundSprite : CompoundObject<EasyMotion2D.SpriteRenderer>
{
	protected List<EasyMotion2D.BitmapFontTextRenderer> _texts;

	public CompoundSprite() : base()
	{
		Init();
	}

	public CompoundSprite(Transform parent) : base(parent)
	{
		Init();
	}
	
	/// <summary>
	/// Declared with new, so it hides the base method: the text cleanup runs only when the call is
	/// made through a CompoundSprite reference.
	/// </summary>
	new public void ReleaseSelf()
	{
		if(_texts != null) {
			// Each non-null text renderer is cleared and its slot set to null before the list
			// itself is dropped.
			for(int ii = _texts.Count, jj = 0; jj < ii; jj++) {
				if(_texts[jj] != null) {
					_texts[jj].Clear();
					_texts[jj] = null;
				}
			}
			_texts = null;
		}
		
		base.ReleaseSelf();
	}
	
	public void AddSprite(EasyMotion2D.SpriteRenderer renderer)
	{
		_objects.Add(renderer);
	}
	
	public void RemoveSprite(EasyMotion2D.SpriteRenderer renderer)
	{
		_objects.Remove(renderer);
	}

	public void ClearSprite()
	{
		_objects.Clear();
	}
	
	public void AddText(EasyMotion2D.BitmapFontTextRenderer renderer)
	{
		_texts.Add(renderer);
	}
	
	public void RemoveText(EasyMotion2D.BitmapFontTextRenderer renderer)
	{
		_texts.Remove(renderer);
	}
	
	public void ClearText()
	{
		_texts.Clear();
	}
	
	private void Init()
	{
		_texts = new List<EasyMotion2D.BitmapFontTextRenderer>();
	}
	
	override public void TurnVisible(bool on)
	{
		foreach(EasyMotion2D.SpriteRenderer renderer in _objects) {
			renderer.visible = on;
		}
		foreach(EasyMotion2D.BitmapFontTextRenderer text in _texts) {
			text.visible = on;
		}
	}
	
	public void ForceFadeIn()
	{
		foreach(EasyMotion2D.SpriteRenderer renderer in _objects) {
			ImageEffect.instance.ForceFadeIn(renderer);
		}
	}
	
	override public void FadeIn(float duration, float destValue, float delay)
	{
		foreach(EasyMotion2D.SpriteRenderer renderer in _objects) {
			// Every sprite gets its own fade request with the same duration, target value and
			// delay, so all sprites fade together.
			IEFadeData data = new IEFadeData(ImageObjectType.Sprite, renderer, null, duration, destValue, delay, false, true);
			ImageEffect.instance.FadeIn(data);
		}
	}
	
	override public void FadeOut(float duration, float destValue, float delay, bool destroy)
	{
		foreach(EasyMotion2D.SpriteRenderer renderer in _objects) {
			// The destroy flag is copied into every sprite's fade request.
			IEFadeData data = new IEFadeData(ImageObjectType.Sprite, renderer, null, duration, destValue, delay, destroy, true);
			ImageEffect.instance.FadeOut(data);
		}
	}
}
