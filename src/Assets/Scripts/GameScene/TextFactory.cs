/*
 * Creates BitmapFontTextRenderer objects. Every public overload fills in defaults and forwards to
 * MakeText2, which does the work. Overloads without an anchor use LowerRight and the name "text",
 * and those with an anchor but no name use "Text". Overloads without selfObj create a new
 * GameObject.
 */
using UnityEngine;

/*
	텍스트 오브젝트를 생성함
*/
class TextFactory
{
	#region factory
	public static Transform MakeText(bool relativePosition, Vector3 pos, string str, string fontName, float size, Color color, int depth, Transform parent)
	{
		return MakeText(relativePosition, pos, str, fontName, size, color, depth, EasyMotion2D.SpriteRendererAnchor.LowerRight, "text", parent);
	}

	public static Transform MakeText(bool relativePosition, Vector3 pos, string str, string fontName, float size, Color color, int depth, EasyMotion2D.SpriteRendererAnchor anchor, Transform parent)
	{
		return MakeText(relativePosition, pos, str, fontName, size, color, depth, anchor, "Text", parent);
	}
	
	public static Transform MakeText(bool relativePosition, Vector3 pos, string str, string fontName, float size, Color color, int depth, EasyMotion2D.SpriteRendererAnchor anchor, string objectName, Transform parent)
	{
		return MakeText2(null, relativePosition, pos, str, fontName, size, color, depth, anchor, objectName, parent);
	}
	
	public static Transform MakeText(GameObject selfObj, bool relativePosition, Vector3 pos, string str, string fontName, float size, Color color, int depth, Transform parent)
	{
		return MakeText2(selfObj, relativePosition, pos, str, fontName, size, color, depth, EasyMotion2D.SpriteRendererAnchor.LowerRight, "text", parent);
	}
	
	public static Transform MakeText(GameObject selfObj, bool relativePosition, Vector3 pos, string str, string fontName, float size, Color color, int depth, EasyMotion2D.SpriteRendererAnchor anchor, Transform parent)
	{
		return MakeText2(selfObj, relativePosition, pos, str, fontName, size, color, depth, anchor, "Text", parent);
	}
	
	public static Transform MakeText(GameObject selfObj, bool relativePosition, Vector3 pos, string str, string fontName, float size, Color color, int depth, EasyMotion2D.SpriteRendererAnchor anchor, string objectName, Transform parent)
	{
		return MakeText2(selfObj, relativePosition, pos, str, fontName, size, color, depth, anchor, objectName, parent);
	}
	
	private static Transform MakeText2(GameObject selfObj, bool relativePosition, Vector3 pos, string str, string fontName, float size, Color color, int depth, EasyMotion2D.SpriteRendererAnchor anchor, string objectName, Transform parent)
	{
		// A null string creates nothing and returns null, so the caller gets no transform and any
		// passed object gets no renderer.
		if(str == null) {
			return null;
		}
		
		if(selfObj == null) {
			selfObj = new GameObject(objectName, typeof(EasyMotion2D.BitmapFontTextRenderer));
		}
		else {
			selfObj.AddComponent(typeof(EasyMotion2D.BitmapFontTextRenderer));	
		}

		Transform transform = selfObj.transform;
		// Without a parent, the text goes under the object named "UIContainer". Parenting comes
		// before positioning, so local positions are relative to that parent.
		if(parent == null) {
			parent = GameObject.Find("UIContainer").transform;
		}
		
		transform.parent = parent;
		
		if(relativePosition) {
			transform.localPosition = pos;
		}
		else {
			transform.position = pos;
		}
		
		// The renderer is read back from the transform, so the new-object case and the
		// added-component case are handled the same way.
		EasyMotion2D.BitmapFontTextRenderer renderer = transform.GetComponent<EasyMotion2D.BitmapFontTextRenderer>();
		
		renderer.updateMode = EasyMotion2D.SpriteRendererUpdateMode.IwGetUpdateCallback;
		
		ImageEffect.instance.ChangeRenderMode(renderer, SpriteRenderModeType.AlphaBlend);

		// The font always comes from GameManager.instance.LanguageFont.
		renderer.font = GameManager.instance.LanguageFont;
		renderer.color = color;
		renderer.text = str;
		renderer.depth = depth;
		renderer.anchor = anchor;
				
		// Maps size linearly to a scale factor, with 30 giving 1.0 and each unit worth 0.04. Size
		// 20 gives 0.6 and size 40 gives 1.4. Size 5 gives 0, and smaller sizes give negative
		// factors.
		float scale = 1.0f - (30.0f - size) * 0.04f;
		renderer.scaleFactor = scale;
		
		return transform;
	}
	#endregion
}
