/*
 * Creates a bitmap-font text on this object's GameObject through TextFactory and keeps the
 * BitmapFontTextRenderer that it adds. Constructors that take a parent also pass it to the
 * CRObject base. The first constructor passes no parent, so TextFactory places the text under the
 * "UIContainer" object.
 */
using UnityEngine;

/**
 * 텍스트를 출력하는 오브젝트를 생성/제거, 화면연출 처리하는 클래스.
*/
public class CRText : CRObject
{
	EasyMotion2D.BitmapFontTextRenderer _render;

	public CRText(bool relativePosition, Vector3 pos, string str, string fontName, float size, Color color, int depth, EasyMotion2D.SpriteRendererAnchor anchor)
	{
		Init(relativePosition, pos, str, fontName, size, color, depth, anchor, "Text", null);
	}

	public CRText(bool relativePosition, Vector3 pos, string str, string fontName, float size, Color color, int depth, EasyMotion2D.SpriteRendererAnchor anchor, Transform parent)
		: base(parent)
	{
		Init(relativePosition, pos, str, fontName, size, color, depth, anchor, "Text", parent);
	}

	public CRText(bool relativePosition, Vector3 pos, string str, string fontName, float size, Color color, int depth, EasyMotion2D.SpriteRendererAnchor anchor, string objectName, Transform parent)
		: base(parent)
	{
		Init(relativePosition, pos, str, fontName, size, color, depth, anchor, objectName, parent);
	}
	
	/// <summary>
	/// If the text string was null, TextFactory added no renderer and _render stays null. In that
	/// case this method skips the base release as well.
	/// </summary>
	new public void ReleaseSelf()
	{
		if(_render != null) {
			_render.Clear();
			_render = null;
			
			base.ReleaseSelf();
		}
	}
	
	public EasyMotion2D.BitmapFontTextRenderer render
	{
		get { return _render; }
	}
	
	/// <summary>
	/// The factory adds the renderer to _selfTransform's GameObject, so GetComponent finds it there
	/// afterwards.
	/// </summary>
	private void Init(bool relativePosition, Vector3 pos, string str, string fontName, float size, Color color, int depth, EasyMotion2D.SpriteRendererAnchor anchor, string objectName, Transform parent)
	{
		_selfTransform.name = objectName;
		
		TextFactory.MakeText(_selfTransform.gameObject, relativePosition, pos, str, fontName, size, color, depth, anchor, parent);
		
		_render = _selfTransform.GetComponent<EasyMotion2D.BitmapFontTextRenderer>();
	}
}
