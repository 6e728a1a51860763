/*
 * Builds one sprite on this object's own GameObject and keeps its SpriteRenderer for later
 * swapping, fading and release. Every constructor funnels into one of two Init overloads: most
 * pass asset indices that SpriteFactory resolves to a sprite, and one passes a ready sprite.
 * Defaults fill what a constructor omits: unit scale, AlphaBlend rendering and the name "Sprite",
 * plus a MiddleCenter anchor where no anchor is given. Constructors taking CRSpriteData read file,
 * group, frame, depth, anchor and render mode from it, and they treat the position as local unless
 * a flag says otherwise.
 */
using UnityEngine;

/**
 * 일반 스프라이트를 생성/제거, 화면연출 처리하는 클래스.
*/
public class CRSprite : CRObject
{
	EasyMotion2D.SpriteRenderer _render;
	
	public CRSprite(Vector3 position, CRSpriteData data, Transform parent)
	{
		Init(true, position, Vector3.one,
			data.assetFileType, data.assetGroupType, data.spriteType, data.depth, data.anchorType, data.renderType,
		     "Sprite", parent);
	}
	
	public CRSprite(Vector3 position, CRSpriteData data, string objectName, Transform parent)
	{
		Init(true, position, Vector3.one,
			data.assetFileType, data.assetGroupType, data.spriteType, data.depth, data.anchorType, data.renderType,
		     objectName, parent);
	}
	
	public CRSprite(bool relativePosition, Vector3 position, CRSpriteData data, Transform parent)
	{
		Init(relativePosition, position, Vector3.one,
			data.assetFileType, data.assetGroupType, data.spriteType, data.depth, data.anchorType, data.renderType,
		     "Sprite", parent);
	}
	
	public CRSprite(bool relativePosition, Vector3 position, CRSpriteData data, string objectName, Transform parent)
	{
		Init(relativePosition, position, Vector3.one,
			data.assetFileType, data.assetGroupType, data.spriteType, data.depth, data.anchorType, data.renderType,
		     objectName, parent);
	}
	
	/// <summary>
	/// Takes an already resolved sprite, so no asset file is loaded for it.
	/// </summary>
	public CRSprite(bool relativePosition, Vector3 position, EasyMotion2D.Sprite sprite, int depth, EasyMotion2D.SpriteRendererAnchor anchor, SpriteRenderModeType renderType, string objectName, Transform parent)
	{
		Init(relativePosition, position, Vector3.one, sprite, depth, anchor, renderType, objectName, parent);
	}
	
	public CRSprite(bool relativePosition, Vector3 position, AssetFileType assetFileType, int assetGroupType, int spriteType, int depth, EasyMotion2D.SpriteRendererAnchor anchor, Transform parent)
	{
		Init(relativePosition, position, Vector3.one, assetFileType, assetGroupType, spriteType, depth, anchor, SpriteRenderModeType.AlphaBlend, "Sprite", parent);
	}
	
	/// <summary>
	/// This is the only constructor that sets a scale other than Vector3.one.
	/// </summary>
	public CRSprite(bool relativePosition, Vector3 position, Vector3 scale, AssetFileType assetFileType, int assetGroupType, int spriteType, int depth, EasyMotion2D.SpriteRendererAnchor anchor, Transform parent)
	{
		Init(relativePosition, position, scale, assetFileType, assetGroupType, spriteType, depth, anchor, SpriteRenderModeType.AlphaBlend, "Sprite", parent);
	}
	
	public CRSprite(bool relativePosition, Vector3 position, AssetFileType assetFileType, int assetGroupType, int spriteType, int depth, Transform parent)
	{
		Init(relativePosition, position, Vector3.one, assetFileType, assetGroupType, spriteType, depth, EasyMotion2D.SpriteRendererAnchor.MiddleCenter, SpriteRenderModeType.AlphaBlend, "Sprite", parent);
	}
	
	public CRSprite(bool relativePosition, Vector3 position, AssetFileType assetFileType, int assetGroupType, int spriteType, int depth, string objectName, Transform parent)
	{
		Init(relativePosition, position, Vector3.one, assetFileType, assetGroupType, spriteType, depth, EasyMotion2D.SpriteRendererAnchor.MiddleCenter, SpriteRenderModeType.AlphaBlend, objectName, parent);
	}
	
	public CRSprite(bool relativePosition, Vector3 position, AssetFileType assetFileType, int assetGroupType, int spriteType, int depth, EasyMotion2D.SpriteRendererAnchor anchor, string objectName, Transform parent)
	{
		Init(relativePosition, position, Vector3.one, assetFileType, assetGroupType, spriteType, depth, anchor, SpriteRenderModeType.AlphaBlend, objectName, parent);
	}
	
	public CRSprite(bool relativePosition, Vector3 position, AssetFileType assetFileType, int assetGroupType, int spriteType, int depth, EasyMotion2D.SpriteRendererAnchor anchor, SpriteRenderModeType renderType, string objectName, Transform parent)
	{
		Init(relativePosition, position, Vector3.one, assetFileType, assetGroupType, spriteType, depth, anchor, renderType, objectName, parent);
	}
	
	/// <summary>
	/// Clears the renderer and drops the reference before CRObject's own release runs.
	/// </summary>
	new public void ReleaseSelf()
	{
		_render.Clear();
		_render = null;
		
		base.ReleaseSelf();
	}
	
	public EasyMotion2D.SpriteRenderer render
	{
		get { return _render; }
	}
	
	/// <summary>
	/// Re-points the existing renderer at another frame without recreating the object. It loads the
	/// SpriteAsset named by data.assetFileType from Resources/SpriteAssets, then indexes the group
	/// and then the frame. It clears the renderer, attaches the new sprite and reapplies depth,
	/// anchor and render mode from data. For example, group 1 and sprite 3 pick
	/// spriteGroups[1].frames[3].
	/// </summary>
	public void ChangeSprite(CRSpriteData data)
	{
		EasyMotion2D.SpriteAsset spriteAsset = (EasyMotion2D.SpriteAsset)Resources.Load("SpriteAssets/"+EnumUtil.GetStringValue(data.assetFileType), typeof(EasyMotion2D.SpriteAsset));
		var spriteGroups = spriteAsset.spriteGroups;
		var spriteFrames = spriteGroups[data.assetGroupType].frames;
		var sprite = spriteFrames[data.spriteType];
		
		_render.Clear();
		_render.AttachSprite(sprite);
		_render.depth = data.depth;
		_render.anchor = data.anchorType;
		
		ImageEffect.instance.ChangeRenderMode(_render, data.renderType);
	}

	/// <summary>
	/// Names the object first, then lets SpriteFactory add and configure a SpriteRenderer on this
	/// same GameObject. It reads that component back so _render refers to it.
	/// </summary>
	private void Init(bool relativePosition, Vector3 position, Vector3 scale, AssetFileType assetFileType, int assetGroupType, int spriteType, int depth, EasyMotion2D.SpriteRendererAnchor anchor, SpriteRenderModeType renderType, string objectName, Transform parent)
	{
		_selfTransform.name = objectName;
		
		SpriteFactory.MakeSprite(_selfTransform.gameObject, relativePosition, position, scale, assetFileType, assetGroupType, spriteType, depth, anchor, renderType, objectName, parent);
		
		_render = _selfTransform.GetComponent<EasyMotion2D.SpriteRenderer>();
	}
	
	
	/// <summary>
	/// Works like the other Init, but the sprite arrives already resolved instead of as asset
	/// indices.
	/// </summary>
	private void Init(bool relativePosition, Vector3 position, Vector3 scale, EasyMotion2D.Sprite sprite, int depth, EasyMotion2D.SpriteRendererAnchor anchor, SpriteRenderModeType renderType, string objectName, Transform parent)
	{
		_selfTransform.name = objectName;
		
		SpriteFactory.MakeSprite(_selfTransform.gameObject, relativePosition, position, scale, sprite, depth, anchor, renderType, objectName, parent);
		
		_render = _selfTransform.GetComponent<EasyMotion2D.SpriteRenderer>();
	}

	/// <summary>
	/// Rebuilds the fade request so it targets this sprite's renderer as a Sprite object. Duration,
	/// target value, delay and destroy flag are copied from fadeData, but any callback in fadeData
	/// is not passed on.
	/// </summary>
	public void FadeIn(IEFadeData fadeData)
	{
		IEFadeData data = new IEFadeData(ImageObjectType.Sprite, _render, null, fadeData._duration, fadeData._destValue, fadeData._delay, fadeData._destroy, true);
		ImageEffect.instance.FadeIn(data);
	}

	/// <summary>
	/// Makes the same copy as FadeIn, except that the callback and its parameter are forwarded to
	/// ImageEffect with the request.
	/// </summary>
	public void FadeOut(IEFadeData fadeData)
	{
		IEFadeData data = new IEFadeData(ImageObjectType.Sprite, _render, null, fadeData._duration, fadeData._destValue, fadeData._delay, fadeData._destroy, true, fadeData._callback, fadeData._callbackParam);
		ImageEffect.instance.FadeOut(data);
	}
}
