/*
 * Holds a group of text renderers that are shown, hidden and faded together. Each operation loops
 * over the list and applies the same visibility setting, or the same ImageEffect fade request
 * tagged as Text, to every renderer.
 */
using UnityEngine;
using System.Collections.Generic;

/*
 * 텍스트로만 이루어진 오브젝트를 화면에 제어함.
 */
public class CompoundText : CompoundObject<EasyMotion2D.BitmapFontTextRenderer>
{
	public CompoundText() : base()
	{
		_selfTransform.name = "Text";
		// Subclasses such as ShadowText fill this list after this constructor has run.
		_objects = new List<EasyMotion2D.BitmapFontTextRenderer>();
	}
	
	new public void ReleaseSelf()
	{
		base.ReleaseSelf();
	}
	
	public void AddText(EasyMotion2D.BitmapFontTextRenderer renderer)
	{
		_objects.Add(renderer);
	}
	
	override public void TurnVisible(bool on)
	{
		foreach(EasyMotion2D.BitmapFontTextRenderer renderer in _objects) {
			renderer.visible = on;
		}
	}
	
	/// <summary>
	/// Fade-ins always pass false for destroy, and only FadeOut forwards the caller's flag.
	/// </summary>
	override public void FadeIn(float duration, float destValue, float delay)
	{
		foreach(EasyMotion2D.BitmapFontTextRenderer renderer in _objects) {
			IEFadeData data = new IEFadeData(ImageObjectType.Text, renderer, null, duration, destValue, delay, false, true);
			ImageEffect.instance.FadeIn(data);
		}
	}
	
	override public void FadeOut(float duration, float destValue, float delay, bool destroy)
	{
		foreach(EasyMotion2D.BitmapFontTextRenderer renderer in _objects) {
			IEFadeData data = new IEFadeData(ImageObjectType.Text, renderer, null, duration, destValue, delay, destroy, true);
			ImageEffect.instance.FadeOut(data);
		}
	}
}
