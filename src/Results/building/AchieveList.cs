using UnityEngine;

using EasyMotion2D;

using Object = UnityEngine.Object;

/// <summary>
/// Paged vertical list of achievements: the constructor builds a fixed pool of item objects, and
/// each page change rebinds them to a slice of the data.
/// </summary>
public class AchieveList : LinearList
{
	public AchieveList(CRListItemData[] dataArray, Rect rect, int row, Transform parent) 
		: base(dataArray, rect, row, false, parent)
	{
		float elementWidth = 64.0f;
		float elementHeigth = 100.0f;
		
		// Items are centred horizontally in rect and stacked down from y = 480.
		float elementX = rect.x + rect.width/2;
		float elementY = 480;
		
		_dataArray = dataArray;
		
		string listItemPrefabPath = "Prefab/Prototype/AchievementListElement";
		
		_listItems = new AchievementListElement[_numberOfMaxShownItem];
		// The cast succeeds only if the runtime array is an AchievementListData[] (or a derived
		// array type), not merely a CRListItemData[] holding achievement entries.
		AchievementListData[] dataArray_ = (AchievementListData[])_dataArray;
		
		for(int i=0; i<_numberOfMaxShownItem; i++){
			GameObject instance = Object.Instantiate(Resources.Load(listItemPrefabPath, 
			                                                        typeof(GameObject))) as GameObject;
			instance.name = "LinearListItem_" + i;
			
			Transform transform = instance.transform;
			transform.parent = _selfTransform;
			
			Vector3 pos = transform.position;
			pos.x = elementX;
			// Each row steps down by 64 + 100 = 164; with _row = 4, item 5 is at row 5 % 4 = 1, so
			// y = 480 - 164 = 316.
			pos.y = elementY - (elementWidth + elementHeigth)*(i % _row);
			transform.localPosition = pos;
			
			SpriteRenderer mainImageRenderer = transform.Find("MainImage").GetComponent<SpriteRenderer>();
			SpriteRenderer mainSelectRenderer = transform.Find("MainSelect").GetComponent<SpriteRenderer>();
			SpriteRenderer newRenderer = transform.Find("NewImage").GetComponent<SpriteRenderer>();
			BitmapFontTextRenderer titleTextRenderer = transform.Find("Title").GetComponent<BitmapFontTextRenderer>();
			
			SpriteAsset spriteAsset = Resources.Load("SpriteAssets/BD_Inner_Assets", typeof(SpriteAsset)) as SpriteAsset;
			
			SpriteGroup[] groups = spriteAsset.spriteGroups;
			
			Sprite[] sprites = groups[(int)SPRITE_GROUP_INDEX.COMMON_STUFF].frames;
			
			mainImageRenderer.anchor = (SpriteRendererAnchor)SpriteRenderer.ANCHOR_MIDDLE_LEFT;
			mainImageRenderer.Clear();
			
			Sprite selectImage = sprites[(int)COMMON_STUFF.FRAME_SELECTION];
			mainSelectRenderer.Clear();
			mainSelectRenderer.AttachSprite(selectImage);
			mainSelectRenderer.visible = false;
			
			newRenderer.visible = false;
			
			// The four renderers of an item get distinct depths offset from DEPTH.ACHIEVEMENT,
			// which fixes their stacking order against each other.
			mainImageRenderer.depth = (int)DEPTH.ACHIEVEMENT + 5;
			mainSelectRenderer.depth = (int)DEPTH.ACHIEVEMENT + 3;
			newRenderer.depth = (int)DEPTH.ACHIEVEMENT + 1;
			titleTextRenderer.depth = (int)DEPTH.ACHIEVEMENT + 8;
			
			titleTextRenderer.font = GameManager.instance.LanguageFont;
			
			// Slots beyond the supplied data start with an empty title.
			titleTextRenderer.text = i < dataArray_.Length ? dataArray_[i].title : string.Empty;
			
			_listItems[i] = new AchievementListElement(transform, 
				mainImageRenderer, mainSelectRenderer, newRenderer, titleTextRenderer);
			
			this.AddImage(mainImageRenderer);
			this.AddImage(mainSelectRenderer);
			this.AddImage(newRenderer);
			this.AddText(titleTextRenderer);
			
			// _boxColliders uses the same slot index as _listItems.
			_boxColliders[i] = transform.GetComponent<BoxCollider>();
		}
	}

	public new void ReleaseSelf()
	{
		base.ReleaseSelf();
	}
	
	protected override void ScrollList ()
	{
		// The page label is 1-based, so _currentPage 0 of 3 pages shows "1/3".
		string pageInform = (_currentPage + 1) + "/" + _totalPage;
		_pageTextRenderer.text = pageInform;
		
		int lineNumber = _row;
		// Page p shows data items p*_row through p*_row + _row - 1; for example, page 2 with _row
		// 4 shows items 8 to 11. Only the first _row pooled elements are rebound.
		int startIndex = (_currentPage * lineNumber);
		
		AchievementListElement[] listElements = (AchievementListElement[])_listItems;
		
		for (int i = 0; i < lineNumber; i++){
			// Slots past the end of the data, or all slots when there is no data, are hidden and
			// their titles blanked.
			if (_dataArray != null && startIndex + i < _dataArray.Length){
				AchievementListData data = (AchievementListData)_dataArray[startIndex + i];
				
				listElements[i].mainImageRenderer.visible = true;
				listElements[i].mainImageRenderer.Clear();
				listElements[i].mainImageRenderer.AttachSprite(data.sprite);
				
				listElements[i].mainSelectRenderer.visible = false;
				listElements[i].newImageRenderer.visible = data.itsNew;
				
				listElements[i].titleTextRenderer.text = data.title;
				listElements[i].titleTextRenderer.color = data.color;
			}else{
				listElements[i].mainImageRenderer.visible = false;
				listElements[i].mainSelectRenderer.visible = false;
				listElements[i].newImageRenderer.visible = false;
				
				listElements[i].titleTextRenderer.text = string.Empty;
			}
		}
	}
	
	public override void UpdateList(CRListItemData[] dataArray)
	{
		_dataArray = dataArray;
		// Any new data resets the view to the first page before it is drawn.
		_currentPage = 0;
		
		if(dataArray != null)
		{
			// Ceiling division: 9 items with _row 4 gives (9 + 3) / 4 = 3 pages, and 0 items gives
			// 0 pages.
			_totalPage = (dataArray.Length + _row - 1)/_row;
			ScrollList();
			
			if(_totalPage > 0)
			{
				// The controller is told the index of the first data item, which is the one shown
				// at the top of page one.
				_buildingController.PageScroll(ListElementType.MercenaryHireList, _dataArray[0].index);
			}
			else
			{
				// An empty array is handled like null: _dataArray is dropped and -1 is reported to
				// the controller.
				_dataArray = null;
				_buildingController.PageScroll(ListElementType.MercenaryHireList, -1);
			}
			
		}
		else
		{
			_totalPage = 0;
			ScrollList();
			
			_buildingController.PageScroll(ListElementType.MercenaryHireList, -1);
		}
	}
	
	protected class AchievementListElement : CRListElement
	{
		private SpriteRenderer _newImageRenderer;
		
		private BitmapFontTextRenderer _titleTextRenderer;
		
		public AchievementListElement(Transform selfTransform, SpriteRenderer mainImageRenderer, 
			SpriteRenderer mainSelectRenderer, SpriteRenderer newImageRenderer, BitmapFontTextRenderer titleTextRenderer)
			: base(selfTransform, mainImageRenderer, null, mainSelectRenderer)
		{
			_newImageRenderer = newImageRenderer;
			
			_titleTextRenderer = titleTextRenderer;
		}
		
		/// <summary>
		/// Clears and drops the extra renderers this element holds, then lets the base release the
		/// rest. Because the fields are set to null, a second call skips them.
		/// </summary>
		public void ReleaseSelf()
		{
			if(_newImageRenderer != null)
			{
				_newImageRenderer.Clear();
				_newImageRenderer = null;
			}
			
			// The title renderer is cleared through its SpriteRenderer type before the reference
			// is dropped.
			if(_titleTextRenderer != null)
			{
				(_titleTextRenderer as SpriteRenderer).Clear();
				_titleTextRenderer = null;
			}
			
			base.ReleaseSelf();		
		}
		
		public SpriteRenderer newImageRenderer
		{
			get
			{
				return _newImageRenderer;
			}
		}
		
		public BitmapFontTextRenderer titleTextRenderer
		{
			get
			{
				return _titleTextRenderer;
			}
		}		
	}
	
}
