/*
 * Builds a paged list that shows up to `row` entries per page, each a prefab instance with a
 * sprite and a story text, together with an "n/total" page counter, a counter background and left
 * and right arrows that carry box colliders. The constructor works out the page count, creates the
 * counter and arrows and the framed background, then creates one element for each visible slot and
 * fills it from the first entries of the data array. ScrollList refills those same elements for
 * `_currentPage` and hides slots past the end of the data. UpdateList returns to page 0 before
 * redrawing. GetCurrentDescData maps the current page and selected slot back to an absolute data
 * index.
 */
using UnityEngine;

/// <summary>
/// 
/// </summary>
public class SefirahBuyList : PageList
{
	/// <summary>
	/// Parented to the caller's parent rather than to this list's own transform, and released in
	/// ReleaseSelf.
	/// </summary>
	private FrameDialog _frameDialog;
	
	/// <summary>
	/// Entries per page; it is also the number of element objects created, and the page-count
	/// division needs it to be nonzero.
	/// </summary>
	protected int _row;
	
	/// <summary>
	/// Kept so ScrollList can rewrite the counter text on every page change.
	/// </summary>
	protected EasyMotion2D.BitmapFontTextRenderer _pageTextRenderer;
	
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
	/// <param name='row'>
	/// Row.
	/// </param>
	/// <param name='parent'>
	/// Parent.
	/// </param>
	public SefirahBuyList(CRListItemData[] dataArray, Rect rect, int row, Transform parent)
		: base(2, rect, false, parent)
	{
		// Must be stored before the page count is computed; a row of 0 would make the division
		// below throw.
		_row = row;
		
		// データ・テーブルのセット.
		_dataArray = dataArray;
		
		// 総ページ数.
		_totalPage = dataArray.Length / _row;
		// 余りが出たら1ページ追加する.
		if (_totalPage * _row < dataArray.Length) {
			// Rounds the page count up, e.g. 7 entries with row 3: 7/3 = 2, and 2*3 = 6 < 7, so
			// there are 3 pages.
			_totalPage++;
		}
		
		// 1ページあたりの表示数.
		_numberOfMaxShownItem = _row;
		
		//-------------------------
		// 数字部分.
		//-------------------------
		float numberPosX = rect.x + rect.width/2.0f;
		// The counter's Y is fixed at 36 and does not depend on rect.y, so the counter and arrows
		// sit at a constant height inside this list's transform.
		float numberPosY = 36.0f;
		
		Vector3 numberPos = new Vector3(numberPosX, numberPosY, 0.0f);
		
		// Each arrow is centred 104 units to the left or right of the counter.
		float pageArrowDeltaX = 104.0f;
		// Half extents of each arrow's hit area; the colliders below use twice these, 108 by 64.
		float colliderX = 54.0f;
		float colliderY = 32.0f;
		
		Vector3 arrowLeftPos = new Vector3(numberPosX - pageArrowDeltaX, numberPosY, 0.0f);
		Vector3 arrowRightPos = new Vector3(numberPosX + pageArrowDeltaX, numberPosY, 0.0f);
		
		// 表示用ページ.
		int viewPage = _currentPage;
		// The shown page is one-based, so page 0 of 3 reads "1/3"; with no data it stays 0 and
		// reads "0/0".
		if (_totalPage > 0) {
			viewPage++;
		}
		string textString = viewPage + "/" + _totalPage;
		CRText pageText = new CRText(true, numberPos, textString, "NanumMyungjo", 30.0f, Color.white,
									 41, EasyMotion2D.SpriteRendererAnchor.MiddleCenter, _selfTransform);
		// Kept in a field so that ScrollList and ReleaseSelf can reach the counter later.
		_pageTextRenderer = pageText.render;
		AddImage(_pageTextRenderer);
		
		// 背景.
		CRSprite pageBG = new CRSprite(numberPos, UISettingValues.BDPageBg, "PageBG", _selfTransform);
		// The counter background uses the same position as the counter text.
		AddImage(pageBG.render);
		
		// 矢印（左）.
		CRSprite arrowLeftN = new CRSprite(arrowLeftPos, UISettingValues.BDArrowWideNormal, "ArrowToLeft", _selfTransform);
		AddImage(arrowLeftN.render);
		CRSprite arrowLeftS = new CRSprite(arrowLeftPos, UISettingValues.BDArrowWideSelect, "ArrowToLeftSelect", _selfTransform);
		// The highlighted arrow is stored in the inherited field and starts hidden, while the
		// normal arrow below it stays visible.
		AddImage(_arrowLeftRenderer = arrowLeftS.render);
		_arrowLeftRenderer.visible = false;
		
		// 矢印（右）.
		CRSprite arrowRightN = new CRSprite(arrowRightPos, UISettingValues.BDArrowWideNormal, "ArrowToRight", _selfTransform);
		AddImage(arrowRightN.render);
		CRSprite arrowRightS = new CRSprite(arrowRightPos, UISettingValues.BDArrowWideSelect, "ArrowToRightSelect", _selfTransform);
		AddImage(_arrowRightRenderer = arrowRightS.render);
		_arrowRightRenderer.visible = false;
		
		// 矢印の情報.
		_arrowLeftTransform = arrowLeftN.selfTransform;
		// The normal arrows' transforms are the ones kept, and they receive the colliders, so
		// touches are matched against these objects.
		_arrowRightTransform = arrowRightN.selfTransform;
		
		// 矢印の反転.
		Vector3 arrowScale = arrowRightN.selfTransform.localScale;
		// Scale x of -1 mirrors the shared arrow sprite to point right; the normal and highlighted
		// right arrows are both flipped so they line up.
		arrowScale.x = -1.0f;
		_arrowRightTransform.localScale = arrowScale;
		arrowRightS.selfTransform.localScale = arrowScale;
		
		// コライダー.
		_arrowLeftTransform.gameObject.AddComponent(typeof(BoxCollider));
		// The component was just added, so GetComponent returns it; its size is 108 by 64 with
		// zero depth.
		BoxCollider arrowLeftBoxCollider = _arrowLeftTransform.GetComponent<BoxCollider>() as BoxCollider;
		arrowLeftBoxCollider.size = new Vector3(colliderX * 2.0f, colliderY * 2.0f, 0.0f);
		
		_arrowRightTransform.gameObject.AddComponent(typeof(BoxCollider));
		BoxCollider arrowRightBoxCollider = _arrowRightTransform.GetComponent<BoxCollider>() as BoxCollider;
		arrowRightBoxCollider.size = new Vector3(colliderX * 2.0f, colliderY * 2.0f, 0.0f);
		
		// The two arrow colliders take the last two slots of the inherited collider array, left in
		// the last slot and right in the one before it.
		int colliderIndex = _boxColliders.Length;
		_boxColliders[colliderIndex - 1] = arrowLeftBoxCollider;
		_boxColliders[colliderIndex - 2] = arrowRightBoxCollider;
		
		// 一覧の背景フレーム.
		float frameDialogX = rect.x + rect.width * 0.5f;
		// Every element created below is put at this single point: the horizontal centre of the
		// rect, 40% of its height up.
		float frameDialogY = rect.y + rect.height * 0.4f;
		// The frame is inset 100 units horizontally and 80 vertically on each side, e.g. an
		// 800x600 rect gives a 600x440 frame at local (100, 80).
		float frameDlgSpaceX = 100.0f;
		float frameDlgSpaceY = 80.0f;
		_frameDialog = new FrameDialog(FrameType.MercenaryInvenDialog,
										new Rect(0.0f, 0.0f, rect.width - frameDlgSpaceX * 2.0f, rect.height - frameDlgSpaceY * 2.0f),
										parent);
		_frameDialog.selfTransform.name = "ListSlotBG";
		_frameDialog.selfTransform.localPosition = new Vector3(frameDlgSpaceX, frameDlgSpaceY);
		
		string prefabPath = "Prefab/Prototype/SefirahBuyListElement";
		
		// The array is sized for a full page even when there is less data; slots past the data
		// length stay null.
		_listItems = new SefirahBuyListElement[_numberOfMaxShownItem];
		
		// The as-cast means dataArray must really be an array of SefirahBuyListData, because
		// sprite and story are read through it.
		SefirahBuyListData[] targetArray = _dataArray as SefirahBuyListData[];
		
		int dataArrayCount = targetArray.Length;
		int maxShownItem = _numberOfMaxShownItem;
		
		// Creates min(row, data length) elements, e.g. row 4 with 3 entries gives 3; ScrollList
		// applies the same clamp, so it never touches null slots.
		if (maxShownItem > dataArrayCount) {
			maxShownItem = dataArrayCount;
		}
		
		// リストの準備.
		for (int index = 0; index < maxShownItem; ++index) {
			GameObject listItem = (GameObject)Object.Instantiate(Resources.Load(prefabPath, typeof(GameObject)));
			listItem.name = "LinearListItem_" + index;
			Transform itemTransform = listItem.transform;
			// The parent is set first so that the position assigned below is relative to this
			// list.
			itemTransform.parent = _selfTransform;
			
			// The world position is read only to keep its z; x and y are replaced and the result
			// is written as a local position.
			Vector3 linearListItemPos = itemTransform.position;
			linearListItemPos.x = frameDialogX;
			linearListItemPos.y = frameDialogY;
			itemTransform.localPosition = linearListItemPos;
			
			EasyMotion2D.SpriteRenderer linearMainImge =
				itemTransform.Find("MainImage").GetComponent<EasyMotion2D.SpriteRenderer>()
									as EasyMotion2D.SpriteRenderer;
			
			linearMainImge.anchor = EasyMotion2D.SpriteRendererAnchor.MiddleCenter;
			// Clear empties the renderer before the first entry's sprite is attached.
			linearMainImge.Clear();
			linearMainImge.AttachSprite(targetArray[index].sprite);
			linearMainImge.depth = 38;
			
			EasyMotion2D.BitmapFontTextRenderer storyText =
				itemTransform.Find("Story").GetComponent<EasyMotion2D.BitmapFontTextRenderer>()
									as EasyMotion2D.BitmapFontTextRenderer;
			
			storyText.text = targetArray[index].story;
			// The story text takes its font from GameManager's LanguageFont.
			storyText.font = GameManager.instance.LanguageFont;
			
			// The base element receives null for its frame and select renderers, because these
			// entries only have an image and a story text.
			_listItems[index] = new SefirahBuyListElement(itemTransform, linearMainImge, storyText);
			
			// Only the main image is registered with AddImage; the story text is not.
			AddImage(linearMainImge);
		}
	}
	
	/// <summary>
	/// 
	/// </summary>
	public void ReleaseSelf()
	{
		// Each field is set to null after it is released, so a second call skips it; the base
		// release runs last.
		if (_frameDialog != null) {
			_frameDialog.ReleaseSelf();
			_frameDialog = null;
		}
		
		if (_pageTextRenderer != null) {
			_pageTextRenderer.Clear();
			_pageTextRenderer = null;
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
		// 余ったページは読まない様にする.
		int viewPage = _currentPage;
		
		// With no pages the counter reads "0/0" and the elements are left as they were.
		if (_totalPage > 0) {
			// 表示用ページ.
			viewPage++;
			
			// ページ文字列.
			string pageStr = viewPage + "/" + _totalPage;
			_pageTextRenderer.text = pageStr;
			
			int row = _row;
			// Index of the page's first entry, e.g. page 2 with row 3 starts at entry 6.
			int top = _currentPage * row;
			
			SefirahBuyListElement[] targerItems = _listItems as SefirahBuyListElement[];
			
			// The loop bound is the same min(row, data length) the constructor used, so it matches
			// the number of elements that exist.
			int dataArrayCount = _dataArray.Length;
			int maxShownItem = _numberOfMaxShownItem;
			
			if (maxShownItem > dataArrayCount) {
				maxShownItem = dataArrayCount;
			}
			
			for (int i = 0; i < maxShownItem; ++i) {
				// On the last page, slots past the end are hidden, e.g. 7 entries, row 3, page 2:
				// slot 0 shows entry 6, and slots 1 and 2 are hidden.
				if (top + i < _dataArray.Length) {
					SefirahBuyListData currentData = _dataArray[top + i] as SefirahBuyListData;
					
					targerItems[i].mainImageRenderer.visible = true;
					targerItems[i].mainImageRenderer.Clear();
					targerItems[i].mainImageRenderer.AttachSprite(currentData.sprite);
					targerItems[i].storyTextRenderer.text = currentData.story;
				}
				else {
					// A hidden slot keeps its old sprite but is made invisible, and its story text
					// is cleared.
					targerItems[i].mainImageRenderer.visible = false;
					targerItems[i].storyTextRenderer.text = string.Empty;
				}
			}
		}
		else {
			// ページが無いとき.
			string pageStr = "0" + "/" + "0";
			_pageTextRenderer.text = pageStr;
		}
	}
	
	/// <summary>
	/// 
	/// </summary>
	/// <returns>
	/// The current desc data.
	/// </returns>
	public ListElementData GetCurrentDescData()
	{
		int page = 0;
		// The page start uses the per-page count, which equals _row, and the selected slot is
		// added to it, e.g. page 1, row 3, slot 2 gives index 5.
		page = _currentPage * _numberOfMaxShownItem;
		
		int index = page + _currentSelectIndex;
		
		// 存在しないデータの内容参照しないため.
		if (index >= 0 && index < _dataArray.Length) {
			CRListItemData currentData = _dataArray[index] as CRListItemData;
			// Returns the entry's element type, its own index and its absolute position; a
			// selection of -1 or an index past the data returns null.
			return new ListElementData(currentData.elementType, currentData.index, index);
		}
		
		return null;
	}
	
	/// <summary>
	/// 
	/// </summary>
	public override void UpdateList()
	{
		// Takes no new data; it only returns to the first page and redraws it.
		_currentPage = 0;
		ScrollList();
	}
	
	/// <summary>
	/// 
	/// </summary>
	protected class SefirahBuyListElement : CRListElement
	{
		//===============================================
		// メンバ変数.
		//===============================================
		private EasyMotion2D.BitmapFontTextRenderer	_storyTextRenderer;
		
		//===============================================
		// プロパティ.
		//===============================================
		public EasyMotion2D.BitmapFontTextRenderer storyTextRenderer { get { return _storyTextRenderer; } }
		
		//==========================================================
		// 初期化・破棄処理
		//==========================================================
		/// <summary>
		/// 
		/// </summary>
		/// <param name='selfTransform'>
		/// Self transform.
		/// </param>
		/// <param name='mainImage'>
		/// Main image.
		/// </param>
		/// <param name='storyTextRenderer'>
		/// Story text renderer.
		/// </param>
		public SefirahBuyListElement(Transform selfTransform, EasyMotion2D.SpriteRenderer mainImage,
												EasyMotion2D.BitmapFontTextRenderer storyTextRenderer)
			: base(selfTransform, mainImage, null, null)
		{
			// Only the story renderer is kept here; the image is held by the base element.
			_storyTextRenderer = storyTextRenderer;
		}
		
		/// <summary>
		/// 
		/// </summary>
		public void ReleaseSelf()
		{
			// Clears the story text before the base release, and nulls the field so a repeat call
			// skips it.
			if (_storyTextRenderer != null) {
				_storyTextRenderer.Clear();
				_storyTextRenderer = null;
			}
			base.ReleaseSelf();
		}
	}
}
