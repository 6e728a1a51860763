/*
 * Builds a text with a drop shadow as a pair of renderers in the inherited list. The main text
 * sits at index 0 and the shadow at index 1, and the two getters rely on that order. The shadow is
 * a child of the main text's transform, so it moves with it.
 */
using UnityEngine;

/*
	그림자가 있는 텍스트를 제어함.
*/
public class ShadowText : CompoundText
{
	public ShadowText(Vector3 pos, string str, string fontName, float size, Color color, int depth, EasyMotion2D.SpriteRendererAnchor anchor)
	{
		MakeShadowText(true, pos, str, fontName, size, color, depth, anchor, null);
	}
	
	public ShadowText(bool relativePosition, Vector3 pos, string str, string fontName, float size, Color color, int depth, EasyMotion2D.SpriteRendererAnchor anchor)
	{
		MakeShadowText(relativePosition, pos, str, fontName, size, color, depth, anchor, null);
	}
	
	public ShadowText(Vector3 pos, string str, string fontName, float size, Color color, int depth, EasyMotion2D.SpriteRendererAnchor anchor, Transform parent)
	{
		MakeShadowText(true, pos, str, fontName, size, color, depth, anchor, parent);
	}
	
	public ShadowText(bool relativePosition, Vector3 pos, string str, string fontName, float size, Color color, int depth, EasyMotion2D.SpriteRendererAnchor anchor, Transform parent)
	{
		MakeShadowText(relativePosition, pos, str, fontName, size, color, depth, anchor, parent);
	}
	
	new public void ReleaseSelf()
	{
		base.ReleaseSelf();
	}
	
	public EasyMotion2D.BitmapFontTextRenderer GetTextRenderer()
	{
		return _objects[0];
	}
	
	public EasyMotion2D.BitmapFontTextRenderer GetShadowRenderer()
	{
		return _objects[1];
	}
	
	private void MakeShadowText(bool relativePosition, Vector3 pos, string str, string fontName, float size, Color color, int depth, EasyMotion2D.SpriteRendererAnchor anchor, Transform parent)
	{
		Transform[] transforms = new Transform[2];

		transforms[0] = TextFactory.MakeText(_selfTransform.gameObject, relativePosition, pos, str, fontName, size, color, depth, anchor, parent);

		// The shadow color contrasts with the text: if the average of r, g and b is above 0.5 the
		// shadow is black, otherwise white, and alpha is kept. For example, (1, 1, 0) averages
		// 0.67, so its shadow is black.
		float a;
		if((color.r+color.g+color.b) / 3.0f > 0.5f) {
			color.b = a = 0.0f;
			color.g = a;
			color.r = a;
		}
		else {
			color.b = a = 1.0f;
			color.g = a;
			color.r = a;
		}
		
		// The shadow gets its own new GameObject named "Shadow" at local (1, -1, 0) under the main
		// text, with a depth one higher than the text.
		++ depth;
		transforms[1] = TextFactory.MakeText(true, new Vector3(1.0f, -1.0f, 0.0f), str, fontName, size, color, depth, anchor, "Shadow",transforms[0]);
	
		_objects.Add(transforms[0].GetComponent<EasyMotion2D.BitmapFontTextRenderer>());
		_objects.Add(transforms[1].GetComponent<EasyMotion2D.BitmapFontTextRenderer>());
	}
}
