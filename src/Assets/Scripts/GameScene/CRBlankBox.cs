/*
 * Wraps a solid-colored rectangle. The constructor hands this object's own GameObject to
 * SpriteFactory.MakeBlankBox, which adds and sets up a SpriteRenderer on it. The renderer is then
 * read back and kept for access and release, and the constructor without an anchor argument
 * anchors the box at its upper-left corner.
 */
using UnityEngine;

/**
 * 내부가 채워진 스프라이트 박스를 생성/제거, 화면연출 처리하는 클래스.
*/
public class CRBlankBox : CRObject
{
	EasyMotion2D.SpriteRenderer _render;
	
	public CRBlankBox(bool relativePosition, Rect rect, Color color, int depth, string objectName, Transform parent)
	{
		Init(relativePosition, rect, color, depth, EasyMotion2D.SpriteRendererAnchor.UpperLeft, objectName, parent);
	}

	public CRBlankBox(bool relativePosition, Rect rect, Color color, int depth, EasyMotion2D.SpriteRendererAnchor anchor, string objectName, Transform parent)
	{
		Init(relativePosition, rect, color, depth, anchor, objectName, parent);
	}
	
	/// <summary>
	/// Clears the renderer before the base release. The null check makes a repeated call go
	/// straight to the base release.
	/// </summary>
	new public void ReleaseSelf()
	{
		if(_render != null) {
			_render.Clear();
			_render = null;
		}
		base.ReleaseSelf();
	}
	
	public EasyMotion2D.SpriteRenderer render
	{
		get { return _render; }
	}
	
	private void Init(bool relativePosition, Rect rect, Color color, int depth, EasyMotion2D.SpriteRendererAnchor anchor, string objectName, Transform parent)
	{
		_selfTransform.name = objectName;
		
		SpriteFactory.MakeBlankBox(_selfTransform.gameObject, relativePosition, rect, color, depth, anchor, objectName, parent);
		
		_render = _selfTransform.GetComponent<EasyMotion2D.SpriteRenderer>();
	}
}
