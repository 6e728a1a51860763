/*
 * SkillSlotListListItem adds a tone-down flag and a level string to list item data. SkillSlotList
 * shows those items as one horizontal row of `column` slots per page with left and right arrows.
 * The constructor lays out slot prefabs, gives every slot the same frame and select sprites taken
 * from a sprite asset by fixed group and frame indices, and adds arrow colliders. ScrollList fills
 * the slots for the current page, darkens toned-down items and shows their level text, hides slots
 * past the data, and tells the BarrackSlotDialog which page is showing. SinglePageList's touch
 * handling also reads toneDown and refuses to select such items.
 */
using UnityEngine;

/// <summary>
/// 
/// </summary>
public class SkillSlotListListItem : CRListItemData
{
	//===============================================
	// メンバ変数.
	//===============================================
	private bool _toneDown;
	/// <summary>
	/// Text shown on a toned-down slot; it stays null when the three-argument constructor is used.
	/// </summary>
	private string _level;
	
	//===============================================
	// プロパティ.
	//===============================================
	public bool toneDown { get { return _toneDown; } }
	public string level { get { return _level; } }
	
	//==========================================================
	// 初期化・破棄処理
	//==========================================================
	public SkillSlotListListItem(ListElementType elementType, int index, EasyMotion2D.Sprite sprite)
		: base(elementType, index, sprite)
	{
		// This form never tones the item down and leaves level unset.
		_toneDown = false;
	}
	
	public SkillSlotListListItem(ListElementType elementType, int index, EasyMotion2D.Sprite sprite, bool toneDown, string level)
		: base(elementType, index, sprite)
	{
		// A toned-down item is drawn darkened with this level text, and SinglePageList will not
		// select it.
		_toneDown = toneDown;
		_level = level;
	}
	
	public void ReleaseSelf()
	{
		// Drops the level string before the base release.
		_level = null;
		
		base.ReleaseSelf();
	}
}

/// <summary>
/// スキル装着部屋用表示部品.
/// ABLファイルにインデックス 0, 1, 2 を与えるのを前提にしている.
/// </summary>
public class SkillSlotList : PageList
{
	//===============================================
	// メンバ変数.
	//===============================================
	private BarrackSlotDialog _barrackSlotDialog;
	
	/// <summary>
	/// Slots per page, used as the page size; a value of 0 would make the page-count division
	/// throw.
	/// </summary>
	private int _column;
	
	//======================================================
	// 初期化・破棄処理.
	//======================================================
	/// <summary>
	/// 
	/// </summary>
	/// <param name='dataArray'>
	/// Data array.
	/// </param>
	/// <param name='rect'>
	/// Rect.
	/// </param>
	/// <param name='column'>
	/// Column.
	/// </param>
	/// <param name='barrackSlotDialog'>
	/// Barrack slot dialog.
	/// </param>
	/// <param name='parent'>
	/// Parent.
	/// </param>
	public SkillSlotList(SkillSlotListListItem[] dataArray, Rect rect, int column, BarrackSlotDialog barrackSlotDialog, Transform parent)
		: base(column, rect, false, parent)
	{
		// Names the list's own transform "SkillSlotList".
		_selfTransform.name = "SkillSlotList";
		_column = column;
		
		// データ・テーブルのセット.
		_dataArray = dataArray;
		
		// 総ページ数.
		_totalPage = dataArray.Length / _column;
		
		// The dialog is kept because ScrollList reports every page change to it.
		_barrackSlotDialog = barrackSlotDialog;
		
		// 余りが出たら1ページ追加する.
		if (_totalPage * _column < dataArray.Length) {
			// Rounds up, e.g. 5 items with 3 columns: 5/3 = 1, and 3 < 5, so there are 2 pages.
			_totalPage++;
		}
		
		// 1ページあたりの表示数.
		_numberOfMaxShownItem = _column;
		
		// 中心位置.
		float positionX = rect.x + rect.width/2.0f;
		
		// 装着部品は１列想定.
		// その内、パーツアイコンは３つの間隔で想定.
		float width = 64.0f;
		// Slot centres are 64 + 24 = 88 apart, and the row is centred, e.g. 3 columns around x 400
		// give a left slot at 400 - 64 - 24 = 312 and slots at 312, 400 and 488.
		float deltaSpace = 24.0f;
		
		// ３つの左端座標を取る.
		float left = positionX - width * ((_column - 1) * 0.5f) - deltaSpace * ((_column - 1) * 0.5f);
		
		// All slots share the vertical centre of the rect.
		float positionY = rect.y + rect.height/2.0f;

		// スキルスロットのリストの準備をする.
		_listItems = new PortionItemComponent[_numberOfMaxShownItem];
		
		// スキルスロットを作る. ABLの内容が使えそう...と思ったが、一旦、手動で作る.
		EasyMotion2D.SpriteAsset innerAssets = Resources.Load("SpriteAssets/BD_Inner_Assets", typeof(EasyMotion2D.SpriteAsset)) as 
			EasyMotion2D.SpriteAsset;
		
		// 外郭アセットを取り出す.
		EasyMotion2D.SpriteGroup[] groupList = innerAssets.spriteGroups;
		
		// 全て 装着スロット（空） として取得する.
		EasyMotion2D.Sprite[] settingStyleSprites = groupList[6].frames;
		// Every slot gets this same empty-slot frame and the select sprite below; only the main
		// image changes with the data.
		EasyMotion2D.Sprite slotSprite = settingStyleSprites[43];
		EasyMotion2D.Sprite slotSelectSprite = settingStyleSprites[47];
		
		for (int i = 0; i < _numberOfMaxShownItem; ++i) {
			// Each pass loads the slot prefab and instantiates a fresh copy of it.
			GameObject portionItem = (GameObject)Object.Instantiate(Resources.Load("Prefab/Prototype/SkillSlotListElement", typeof(GameObject)));
			portionItem.name = "SkillSlot" + i;
			
			// 基本Transform.
			Transform spotTransform = portionItem.transform;
			// The parent is set before the position, so the x and y below are local to the list.
			spotTransform.parent = _selfTransform;
			
			Vector3 portionItemPos = spotTransform.position;
			
			// Slot i sits at left + 88*i.
			portionItemPos.x = left + (width + deltaSpace) * i;
			portionItemPos.y = positionY;
			
			spotTransform.localPosition = portionItemPos;
			
			// スロット画像.
			EasyMotion2D.SpriteRenderer mainImage =
				spotTransform.Find("MainImage").GetComponent<EasyMotion2D.SpriteRenderer>() as EasyMotion2D.SpriteRenderer;
			
			EasyMotion2D.SpriteRenderer mainFrame =
				spotTransform.Find("MainFrame").GetComponent<EasyMotion2D.SpriteRenderer>() as EasyMotion2D.SpriteRenderer;
			
			EasyMotion2D.SpriteRenderer mainSelect =
				spotTransform.Find("MainSelect").GetComponent<EasyMotion2D.SpriteRenderer>() as EasyMotion2D.SpriteRenderer;
			
			// 暗く見せるための黒背景.
			EasyMotion2D.SpriteRenderer blind =
				spotTransform.Find("Blind").GetComponent<EasyMotion2D.SpriteRenderer>() as EasyMotion2D.SpriteRenderer;
			
			// リキャスト中表記用テキスト.
			EasyMotion2D.BitmapFontTextRenderer requireLevelText = 
				spotTransform.Find("RequireLevel").GetComponent<EasyMotion2D.BitmapFontTextRenderer>() 
					as EasyMotion2D.BitmapFontTextRenderer;
			EasyMotion2D.BitmapFontTextRenderer requireLevelTextShadow = 
				spotTransform.Find("RequireLevelShadow").GetComponent<EasyMotion2D.BitmapFontTextRenderer>() 
					as EasyMotion2D.BitmapFontTextRenderer;
			
			// スロットの見た目の情報をセットする.
			mainImage.anchor = EasyMotion2D.SpriteRendererAnchor.MiddleCenter;
			// The main image is left empty here and is filled by ScrollList.
			mainImage.Clear();
			mainFrame.Clear();
			mainSelect.Clear();
			
			EasyMotion2D.Sprite frameSprite = slotSprite;
			mainFrame.AttachSprite(frameSprite);
			
			EasyMotion2D.Sprite selectSprite = slotSelectSprite;
			mainSelect.AttachSprite(selectSprite);
			
			// デプスの設定.
			mainImage.depth = 38;
			// The fixed depths below order the slot's layers; the arrows later get 44 and 43.
			mainFrame.depth = 37;
			mainSelect.depth = 36;
			blind.depth = 33;
			requireLevelText.depth = 31;
			requireLevelTextShadow.depth = 32;
			
			// スキルスロットのリストにセットする.
			_listItems[i] = new PortionItemComponent(spotTransform, mainImage, mainFrame, mainSelect, blind,
															requireLevelText, requireLevelTextShadow);
			
			// スキルスロットを描画させる.
			AddImage(mainImage);
			// Only the image, frame and select renderers are registered with AddImage; the blind
			// and level texts are not.
			AddImage(mainFrame);
			AddImage(mainSelect);
			
			// Each slot's own prefab collider fills _boxColliders from index 0 up; the arrows then
			// write the last two indices.
			_boxColliders[i] = portionItem.GetComponent<BoxCollider>();
		}
		
		// Half extents of each arrow's hit area, giving 48 by 64 colliders.
		float arrowPosX = 24.0f;
		float arrowPosY = 32.0f;
		
		// 座標指定の都合上、周囲への空白.
		float switcherSpace = 32.0f;
		
		// The arrows sit 48 + 32 = 80 units outside the end slots, e.g. slots at 312 and 488 put
		// the arrows at 232 and 568.
		Vector3 leftSwitcher = new Vector3(left - arrowPosX * 2.0f - switcherSpace, positionY, 0.0f);
		Vector3 rightSwitcher = new Vector3(left + (width + deltaSpace) * (_column - 1) + arrowPosX * 2.0f + switcherSpace, positionY, 0.0f);
		
		CRSprite leftArrowNormal = new CRSprite(leftSwitcher, UISettingValues.BDArrowShortNormal, "ArrowToLeft", _selfTransform);
		AddImage(leftArrowNormal.render);
		CRSprite leftArrowEffect = new CRSprite(leftSwitcher, UISettingValues.BDArrowShortSelect, "ArrowToLeftSelect", _selfTransform);
		AddImage(_arrowLeftRenderer = leftArrowEffect.render);
		// The highlighted arrows start hidden, and the normal ones stay visible.
		_arrowLeftRenderer.visible = false;
		
		CRSprite rightArrowNormal = new CRSprite(rightSwitcher, UISettingValues.BDArrowShortNormal, "ArrowToRight", _selfTransform);
		AddImage(rightArrowNormal.render);
		CRSprite rightArrowEffect = new CRSprite(rightSwitcher, UISettingValues.BDArrowShortSelect, "ArrowToRightSelect", _selfTransform);
		AddImage(_arrowRightRenderer = rightArrowEffect.render);
		_arrowRightRenderer.visible = false;
		
		// 矢印のデプスを手動で上げる.
		leftArrowNormal.render.depth = 44;
		// The normal arrows get depth 44 and the highlighted ones 43.
		rightArrowNormal.render.depth = 44;
		_arrowLeftRenderer.depth = 43;
		_arrowRightRenderer.depth = 43;
		
		_arrowLeftTransform = leftArrowNormal.selfTransform;
		// The normal arrows' transforms are kept, and they receive the colliders below.
		_arrowRightTransform = rightArrowNormal.selfTransform;
		
		Vector3 arrowScale = rightArrowNormal.selfTransform.localScale;
		arrowScale.x = -1.0f;
		// Scale x of -1 mirrors the shared arrow sprite to point right, and both right arrows are
		// flipped.
		_arrowRightTransform.localScale = arrowScale;
		rightArrowEffect.selfTransform.localScale = arrowScale;
		
		// 矢印へマウスのリナクションをセットする.
		_arrowLeftTransform.gameObject.AddComponent(typeof(BoxCollider));
		
		BoxCollider arrowLeftBoxCollider = _arrowLeftTransform.GetComponent<BoxCollider>() as BoxCollider;
		// Both arrow colliders are 48 by 64 with zero depth.
		arrowLeftBoxCollider.size = new Vector3(arrowPosX * 2.0f, arrowPosY * 2.0f, 0.0f);
		
		_arrowRightTransform.gameObject.AddComponent(typeof(BoxCollider));
		
		BoxCollider arrowRightBoxCollider = _arrowRightTransform.GetComponent<BoxCollider>() as BoxCollider;
		arrowRightBoxCollider.size = new Vector3(arrowPosX * 2.0f, arrowPosY * 2.0f, 0.0f);
		
		// Left goes in the last slot of the collider array and right in the one before it.
		int colliderIndex = _boxColliders.Length;
		_boxColliders[colliderIndex - 1] = arrowLeftBoxCollider;
		_boxColliders[colliderIndex - 2] = arrowRightBoxCollider;
	}
	
	/// <summary>
	/// 
	/// </summary>
	public void ReleaseSelf()
	{
		// The dialog passed to the constructor is released here and the field is nulled, so a
		// repeat call skips it.
		if (_barrackSlotDialog != null) {
			_barrackSlotDialog.ReleaseSelf();
			_barrackSlotDialog = null;
		}
		
		base.ReleaseSelf();
	}
	
	//======================================================
	// 操作.
	//======================================================
	/// <summary>
	/// 
	/// </summary>
	protected override void ScrollList()
	{
		// Index of the page's first entry, e.g. page 1 with 3 columns starts at entry 3.
		int top = _currentPage * _column;
		// _barrackSlotDialog must be set, because every scroll reports the page to it.
		int itemNum = _dataArray.Length;
		
		// 左右にスクロールするごとにその旨を伝える.
		_barrackSlotDialog.SkillListScrollTo(_currentPage);
		
		for (int i = 0; i < _column; ++i) {
			PortionItemComponent portion = _listItems[i] as PortionItemComponent;
			// Slots past the end of the data get null and take the hidden branch below.
			SkillSlotListListItem data = (top + i < itemNum) ? _dataArray[top + i] as SkillSlotListListItem : null;
			
			// 「余分なスロット」だったら、中に何も表示しない.
			if (top + i < itemNum) {
				portion.mainImageRenderer.visible = true;
				portion.mainImageRenderer.Clear();
				portion.mainImageRenderer.AttachSprite(data.sprite);
				
				// リストとして更新した場合（つまり空スロットになる）は選択のみキャンセル.
				portion.mainFrameRenderer.visible = true;
				// Any selection highlight is cleared on every redraw.
				portion.mainSelectRenderer.visible = false;
				
				// リキャスト中の表記.
				if (portion.blindRenderer != null) {
					// Only the blind is null-checked; when it exists, both level texts are assumed
					// to exist too.
					if(data.toneDown == true) {
						string levelStr = data.level;
						portion.requireLevelTextRenderer.text = levelStr;
						portion.requireLevelTextShadowRenderer.text = levelStr;
						
						// ちょっと暗くし、表記を付ける.
						portion.blindRenderer.visible =
						portion.requireLevelTextRenderer.visible =
						portion.requireLevelTextShadowRenderer.visible = data.toneDown;
					}
					else {
						// 明るくする.
						portion.blindRenderer.visible =
						portion.requireLevelTextRenderer.visible =
						portion.requireLevelTextShadowRenderer.visible = data.toneDown;
					}
				}
			}
			else {
				// An empty slot hides its image, frame and highlight.
				portion.mainImageRenderer.visible = false;
				portion.mainFrameRenderer.visible = false;
				portion.mainSelectRenderer.visible = false;
				
				// 背景のトーンも強制終了する.
				if (portion.blindRenderer != null) {
					// The darkening is also removed, so an empty slot never looks toned down.
					portion.blindRenderer.visible = false;
				}
			}
		}
	}
	
	/// <summary>
	/// 
	/// </summary>
	/// <param name='dataArray'>
	/// Data array.
	/// </param>
	public override void UpdateList(CRListItemData[] dataArray)
	{
		// Replaces the data array and then redraws from page 0.
		_dataArray = dataArray;
		
		// R2スロットに表示するものが押された又は離されたときなので.
		// やっぱ、１ページ目以外に無い.
		_currentPage = 0;
		
		// 更新できたらしておく.
		ScrollList();
	}
	
	/// <summary>
	/// 
	/// </summary>
	protected class PortionItemComponent : CRListElement
	{
		//===============================================
		// メンバ変数.
		//===============================================
		private EasyMotion2D.SpriteRenderer			_blindRenderer;
		
		/// <summary>
		/// The level text and its shadow always receive the same string.
		/// </summary>
		private EasyMotion2D.BitmapFontTextRenderer	_requireLevelTextRenderer;
		private EasyMotion2D.BitmapFontTextRenderer	_requireLevelTextShadowRenderer;
		
		//===============================================
		// プロパティ.
		//===============================================
		public EasyMotion2D.SpriteRenderer blindRenderer { get { return _blindRenderer; } }
		
		/// <summary>
		/// Read by ScrollList to show and fill the level text.
		/// </summary>
		public EasyMotion2D.BitmapFontTextRenderer requireLevelTextRenderer { get { return _requireLevelTextRenderer; } }
		public EasyMotion2D.BitmapFontTextRenderer requireLevelTextShadowRenderer { get { return _requireLevelTextShadowRenderer; } }
		
		//==========================================================
		// 初期化・破棄処理
		//==========================================================
		/// <summary>
		/// 
		/// </summary>
		/// <param name='selfTransform'>
		/// Self transform.
		/// </param>
		/// <param name='mainImageRenderer'>
		/// Main image renderer.
		/// </param>
		/// <param name='mainFrameRenderer'>
		/// Main frame renderer.
		/// </param>
		/// <param name='mainSelectRenderer'>
		/// Main select renderer.
		/// </param>
		/// <param name='blindRenderer'>
		/// Blind renderer.
		/// </param>
		public PortionItemComponent(Transform selfTransform, EasyMotion2D.SpriteRenderer mainImageRenderer,
			EasyMotion2D.SpriteRenderer mainFrameRenderer, EasyMotion2D.SpriteRenderer mainSelectRenderer,
			EasyMotion2D.SpriteRenderer blindRenderer, 
			EasyMotion2D.BitmapFontTextRenderer requireLevelTextRenderer, EasyMotion2D.BitmapFontTextRenderer requireLevelTextShadowRenderer)
			: base(selfTransform, mainImageRenderer, mainFrameRenderer, mainSelectRenderer)
		{
			// These extra renderers live only in this subclass, and CRListElement receives the
			// image, frame and select renderers.
			_blindRenderer = blindRenderer;
			_requireLevelTextRenderer = requireLevelTextRenderer;
			_requireLevelTextShadowRenderer = requireLevelTextShadowRenderer;
		}
		
		/// <summary>
		/// 
		/// </summary>
		public void ReleaseSelf()
		{
			// Each renderer is cleared and nulled once, then the base release runs.
			if (_blindRenderer != null) {
				_blindRenderer.Clear();
				_blindRenderer = null;
			}
			
			if (_requireLevelTextRenderer != null) {
				_requireLevelTextRenderer.Clear();
				_requireLevelTextRenderer = null;
			}
			
			if(_requireLevelTextShadowRenderer != null) {
				_requireLevelTextShadowRenderer.Clear();
				_requireLevelTextShadowRenderer = null;
			}
			
			// The base release runs last, after this class's own renderers are cleared.
			base.ReleaseSelf();
		}
	}
}
