using UnityEngine;

/// <summary>
/// 
/// </summary>
public class UIObjectFactory : MonoBehaviour
{
	/// <summary>
	/// 
	/// </summary>
	public UIObjectFactory()
	{

	}
	
	/// <summary>
	/// 
	/// </summary>
	private void OnDestroy()
	{
		ReleaseSelf();
	}
	
	/// <summary>
	/// 
	/// </summary>
	public void ReleaseSelf()
	{
	
	}
	
	#region ABLから直接摘出する兵装（パッシブ又はユニズミ強化用の.）.
	/// <summary>
	/// 
	/// </summary>
	/// <returns>
	/// The sub sprite.
	/// </returns>
	/// <param name='assetFileType'>
	/// Asset file type.
	/// </param>
	/// <param name='assetGroupType'>
	/// Asset group type.
	/// </param>
	/// <param name='spriteType'>
	/// Sprite type.
	/// </param>
	public static Transform MakeSubSprite(AssetFileType assetFileType, int assetGroupType, int spriteType)
	{
		// SpriteAssetからパーツ取得.
		Transform partsTransform = ((GameObject)Instantiate(Resources.Load("Prefab/Prototype/Sprite", typeof(GameObject)))).transform;
		
		// スプライトレンダラーを取得.
		EasyMotion2D.SpriteRenderer partsRenderer = partsTransform.GetComponent<EasyMotion2D.SpriteRenderer>()
														as EasyMotion2D.SpriteRenderer;
		ImageEffect.instance.ChangeRenderMode(partsRenderer, SpriteRenderModeType.AlphaBlend);
		partsRenderer.updateMode = EasyMotion2D.SpriteRendererUpdateMode.EveryFrame;
		
		EasyMotion2D.SpriteAsset innerAssets = Resources.Load("SpriteAssets/" + EnumUtil.GetStringValue(assetFileType), 
														typeof(EasyMotion2D.SpriteAsset)) as EasyMotion2D.SpriteAsset;
		
		// アセットから対象のアイコンを取得.
		EasyMotion2D.SpriteGroup[] groupList = innerAssets.spriteGroups;
		EasyMotion2D.Sprite[] sprites = groupList[assetGroupType].frames;
		EasyMotion2D.Sprite sprite = sprites[spriteType];
		
		partsRenderer.AttachSprite(sprite);
		
		return partsTransform;
	}
	#endregion
	
	#region 暗黒背景
	/// <summary>
	/// 
	/// </summary>
	/// <returns>
	/// The blank box.
	/// </returns>
	/// <param name='rect'>
	/// Rect.
	/// </param>
	/// <param name='color'>
	/// Color.
	/// </param>
	/// <param name='name'>
	/// Name.
	/// </param>
	/// <param name='parent'>
	/// Parent.
	/// </param>
	public static Transform MakeBlankBox(Rect rect, Color color, string name, Transform parent)
	{
		return MakeBlankBox(true, rect, color, name, parent);
	}
	
	/// <summary>
	/// 
	/// </summary>
	/// <returns>
	/// The blank box.
	/// </returns>
	/// <param name='relativePosition'>
	/// If set to <c>true</c> relative position.
	/// </param>
	/// <param name='rect'>
	/// Rect.
	/// </param>
	/// <param name='color'>
	/// Color.
	/// </param>
	/// <param name='name'>
	/// Name.
	/// </param>
	/// <param name='parent'>
	/// Parent.
	/// </param>
	public static Transform MakeBlankBox(bool relativePosition, Rect rect, Color color, string name, Transform parent)	
	{
		Transform boxTransform = ((GameObject)Instantiate(Resources.Load("Prefab/Prototype/Sprite", typeof(GameObject)))).transform;
		
		boxTransform.name = name;
		
		EasyMotion2D.SpriteRenderer boxRenderer = boxTransform.GetComponent<EasyMotion2D.SpriteRenderer>()
														as EasyMotion2D.SpriteRenderer;
		
		
		if (parent == null) {
			parent = GameObject.Find("UIContainer").transform;
		}
		
		boxTransform.parent = parent;
		
		// 描画モードの変更.
		ImageEffect.instance.ChangeRenderMode(boxRenderer, SpriteRenderModeType.AlphaBlend);
		boxRenderer.updateMode = EasyMotion2D.SpriteRendererUpdateMode.EveryFrame;
		
		EasyMotion2D.SpriteAsset gameScreenAssets = Resources.Load("SpriteAssets/GameSceneUIAssets",
													typeof(EasyMotion2D.SpriteAsset)) as EasyMotion2D.SpriteAsset;
		
		// 外郭アセットを取り出す.
		EasyMotion2D.SpriteGroup[] groupList = gameScreenAssets.spriteGroups;
		EasyMotion2D.SpriteGroup singleFrameContainerGroup = groupList[2];
		
		// 外側のフレームを取る.
		EasyMotion2D.Sprite[] containerSprites = singleFrameContainerGroup.frames;
		EasyMotion2D.Sprite containerSprite = containerSprites[7];
		
		boxRenderer.AttachSprite(containerSprite);
		boxRenderer.color = color;
		
		// スプライトのサイズは自動的に 4x4 とわかってるので.
		int containerSpriteWidth = 4;
		int containerSpriteHeigth = 4;
		
		Vector3 boxPosScale = boxTransform.localScale;
		
		boxPosScale.x = rect.width/ containerSpriteWidth;
		boxPosScale.y = rect.height/ containerSpriteHeigth;
		
		boxTransform.localScale = boxPosScale;
		
		// 暗黒背景の書き出し.
		Vector3 boxPos = boxTransform.position;
		
		boxPos.x = rect.x;
		boxPos.y = rect.y + boxPosScale.y * containerSpriteHeigth;
		boxPos.z = 0;
		
		// 暗黒背景の書き出し.
		if (relativePosition) {
			boxTransform.localPosition = boxPos;
		}
		else {
			boxTransform.position = boxPos;
		}
		
		return boxTransform;
	}
	#endregion
}
