/*
 * Creates and configures EasyMotion2D sprite renderers on a given or new GameObject. Sprites are
 * looked up by asset file, group and frame index, then set up by a shared overload. Blank boxes
 * instead scale one fixed frame to a rectangle and tint it. Both paths use the GameObject named
 * "UIContainer" as parent when none is given.
 */
using UnityEngine;

/*
	스프라이트 오브젝트를 생성함
*/
class SpriteFactory
{
	/// <summary>
	/// Loads Resources/SpriteAssets/ plus the string value of assetFileType as a SpriteAsset. It
	/// picks spriteGroups[assetGroupType].frames[spriteType] and passes that sprite to the overload
	/// below.
	/// </summary>
	internal static Transform MakeSprite(GameObject selfObj, bool relativePosition, Vector3 position, Vector3 scale,
	                                     AssetFileType assetFileType, int assetGroupType, int spriteType, int depth, EasyMotion2D.SpriteRendererAnchor anchor, SpriteRenderModeType renderType,
	                                     string objectName, Transform parent)
	{
		EasyMotion2D.SpriteAsset spriteAsset = (EasyMotion2D.SpriteAsset)Resources.Load("SpriteAssets/"+EnumUtil.GetStringValue(assetFileType), typeof(EasyMotion2D.SpriteAsset));
		var spriteGroups = spriteAsset.spriteGroups;
		var spriteFrames = spriteGroups[assetGroupType].frames;
		var sprite = spriteFrames[spriteType];
		
		return MakeSprite(selfObj, relativePosition, position, scale, sprite, depth, anchor, renderType, objectName, parent);
	}
	
	internal static Transform MakeSprite(GameObject selfObj, bool relativePosition, Vector3 position, Vector3 scale,
	                                     EasyMotion2D.Sprite sprite, int depth, EasyMotion2D.SpriteRendererAnchor anchor, SpriteRenderModeType renderType,
	                                     string objectName, Transform parent)
	{
		// If an object is passed, the renderer is added to it. With null, a new object carrying
		// the renderer is made under objectName.
		if(selfObj == null) {
			selfObj = new GameObject(objectName, typeof(EasyMotion2D.SpriteRenderer));
		}
		else {
			selfObj.AddComponent(typeof(EasyMotion2D.SpriteRenderer));	
		}
			
		Transform transform = selfObj.transform;
		if(parent == null) {
			parent = GameObject.Find("UIContainer").transform;
		}
		
		// Parenting happens before positioning, so a local position is measured from the final
		// parent.
		transform.parent = parent;
		if(relativePosition) {
			transform.localPosition = position;
		}
		else {
			transform.position = position;
		}
		transform.localScale = scale;
		
		EasyMotion2D.SpriteRenderer renderer = transform.GetComponent<EasyMotion2D.SpriteRenderer>();
		// The renderer is set to AlphaBlend first, and renderType is applied on top of that
		// afterwards.
		ImageEffect.instance.ChangeRenderMode(renderer, SpriteRenderModeType.AlphaBlend);
		renderer.updateMode = EasyMotion2D.SpriteRendererUpdateMode.IwGetUpdateCallback;
		
		ImageEffect.instance.ChangeRenderMode(renderer, renderType);
		
		renderer.AttachSprite(sprite);
		renderer.depth = depth;
		renderer.anchor = anchor;
		
		return transform;
	}
	
	internal static Transform MakeBlankBox(GameObject selfObj, bool relativePosition, Rect rect, Color color, int depth,
	                                       string objectName, Transform parent)
	{
		return MakeBlankBox(selfObj, relativePosition, rect, color, depth, EasyMotion2D.SpriteRendererAnchor.UpperLeft,
		                    objectName, parent);
	}
	
	internal static Transform MakeBlankBox(GameObject selfObj, bool relativePosition, Rect rect, Color color, int depth, EasyMotion2D.SpriteRendererAnchor anchor,
	                                       string objectName, Transform parent)
	{
		if(selfObj == null) {
			selfObj = new GameObject(objectName, typeof(EasyMotion2D.SpriteRenderer));
		}
		else {
			selfObj.AddComponent(typeof(EasyMotion2D.SpriteRenderer));	
		}
			
		Transform transform = selfObj.transform;
		if(parent == null) {
			parent = GameObject.Find("UIContainer").transform;
		}
		
		transform.parent = parent;
		
		// The box is a 4x4 frame stretched to the rectangle. A 100x40 rect gives scale (25, 10),
		// and z keeps its current value.
		int blankSpriteRealWidth = 4;
		int blankSpriteRealHeight = 4;
		Vector3 vec = transform.localScale;
		vec.x = rect.width / blankSpriteRealWidth;
		vec.y = rect.height / blankSpriteRealHeight;
		transform.localScale = vec;
		
		// rect.x and rect.y become the position with z forced to 0. The position is applied
		// locally or in world space depending on relativePosition.
		Vector3 vec2 = transform.position;
		vec2.x = rect.x;
		vec2.y = rect.y;
		vec2.z = 0.0f;
		if(relativePosition) {
			transform.localPosition = vec2;
		}
		else {
			transform.position = vec2;
		}
		
		EasyMotion2D.SpriteRenderer renderer = transform.GetComponent<EasyMotion2D.SpriteRenderer>();
		ImageEffect.instance.ChangeRenderMode(renderer, SpriteRenderModeType.AlphaBlend);
		renderer.updateMode = EasyMotion2D.SpriteRendererUpdateMode.IwGetUpdateCallback;
		renderer.depth = depth;

		// The fill always comes from GameSceneUIAssets, group 2, frame 7, and the color then tints
		// it.
		EasyMotion2D.SpriteAsset spriteAsset = (EasyMotion2D.SpriteAsset)Resources.Load("SpriteAssets/GameSceneUIAssets", typeof(EasyMotion2D.SpriteAsset));
		var spriteGroups = spriteAsset.spriteGroups;
		var spriteFrames = spriteGroups[2].frames;
		var sprite = spriteFrames[7];
		renderer.AttachSprite(sprite);
		renderer.color = color;
		renderer.anchor = anchor;
		
		return transform;
	}
}
