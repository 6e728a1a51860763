/*
 * Builds and pages a list of mercenaries that can be hired, with each entry showing a sprite, a
 * frame and a story text. MercenaryHireListData adds the story string to the base item data.
 * MercHireList creates one slot per row from a prefab, plus a page counter and left and right
 * arrows with box colliders. On each page change, ScrollList refills those slots from _dataArray,
 * starting at _currentPage * _row. UpdateList swaps in new data, returns to the first page and
 * passes the first item's index, or -1, to _buildingController.
 */
using UnityEngine;
public class MercenaryHireListData : CRListItemData
{
	private string _story;
	public MercenaryHireListData( ListElementType elementType, int index, EasyMotion2D.Sprite sprite, string story ) : base( elementType, index, sprite ) 
	{
		_story = story;
	}
	
	/// <summary>
	/// Drops the story reference before the base class releases its own fields.
	/// </summary>
	public void ReleaseSelf()
	{
		_story = null;
		base.ReleaseSelf();
	}
	
	public string story { get { return _story; } set { _story = value; } }
}

public class MercHireList : PageList
{
	protected class MercenaryHireListElement : CRListElement
	{
		private EasyMotion2D.BitmapFontTextRenderer _storyTextRenderer;
		
		public MercenaryHireListElement( Transform selfTransform, EasyMotion2D.SpriteRenderer mainImage, EasyMotion2D.SpriteRenderer mainFrame, EasyMotion2D.BitmapFontTextRenderer storyTextRenderer ) : base( selfTransform, mainImage, mainFrame, null )
		{
			_storyTextRenderer = storyTextRenderer;
		}
		
		public EasyMotion2D.BitmapFontTextRenderer storyTextRenderer { get { return _storyTextRenderer; } }
	}
	
	protected int _row;
	protected EasyMotion2D.BitmapFontTextRenderer _pageTextRenderer;
	
	private FrameDialog _frameDialog;
	
	/// <summary>
	/// Expects dataArray to be non-null and row to be nonzero, because both are used in the page
	/// count before anything else runs.
	/// </summary>
	public MercHireList( CRListItemData[] dataArray, Rect rect, int row, Transform parent ) : base( 2, rect, false, parent ) 
	{
		_row = row;
		_dataArray = dataArray;
		// The page count is rounded up. For example, 5 items with row 2 give 5 / 2 = 2, and since
		// 2 * 2 = 4 < 5 it becomes 3 pages. An empty array gives 0 pages.
		_totalPage = dataArray.Length / _row;
		if( _totalPage * _row < dataArray.Length )
		{
			_totalPage++;	// 영입 페이지
		}
		
		_numberOfMaxShownItem = _row;
		
		float posX = rect.x + rect.width * 0.5f;
		float pageNArrowY = 36f;	// 밑
		float arrowXMargin = 54;
		float arrowYMargin = 32;
		float pageNArrowMargin = 104f;
		
		Vector3 pageTextPosition = new Vector3( posX, pageNArrowY );
		Vector3 arrowLeftPosition = new Vector3( posX - pageNArrowMargin, pageNArrowY );
		Vector3 arrowRightPosition = new Vector3( posX + pageNArrowMargin, pageNArrowY );
		
		// The counter is shown one-based, so page 0 of 3 reads "1/3". With no pages the text stays
		// "0/0".
		int tmpCurrentPage = _currentPage;
		//페이지가 하나만 있으면 1/1로 표시된다.
		if( _totalPage > 0 )
			tmpCurrentPage++;
		
		string pageText = ( tmpCurrentPage ) + "/" + ( _totalPage );
		
		CRText pageTextElement = new CRText( true, pageTextPosition, pageText, "NanumMyungjo", 30f, Color.white, 41, EasyMotion2D.SpriteRendererAnchor.MiddleCenter, _selfTransform ); _pageTextRenderer = pageTextElement.render;		AddImage( _pageTextRenderer );
		
		CRSprite pageBGRenderer = new CRSprite( pageTextPosition, UISettingValues.BDPageBg, "PageBG", _selfTransform );
		AddImage( pageBGRenderer.render );
		
		CRSprite nextArrowRenderer = new CRSprite( arrowLeftPosition, UISettingValues.BDArrowWideNormal, "ArrowToLeft", _selfTransform );
		AddImage( nextArrowRenderer.render );

		CRSprite nextSelectArrowRenderer = new CRSprite( arrowLeftPosition, UISettingValues.BDArrowWideSelect, "ArrowToLeftSelect", _selfTransform );
		AddImage( _arrowLeftRenderer = nextSelectArrowRenderer.render );
		_arrowLeftRenderer.visible = false;
		
		CRSprite previousArrowRenderer = new CRSprite( arrowRightPosition, UISettingValues.BDArrowWideNormal, "ArrowToRight", _selfTransform );
		AddImage( previousArrowRenderer.render );
		
		CRSprite previousSelectArrowRenderer = new CRSprite( arrowRightPosition, UISettingValues.BDArrowWideSelect, "ArrowToRightSelect", _selfTransform );
		AddImage( _arrowRightRenderer = previousSelectArrowRenderer.render );
		_arrowRightRenderer.visible = false;
		
		// The right arrow reuses the same normal and selected sprites as the left one and is
		// mirrored by setting its x scale to -1. Only the normal arrows get colliders, and the
		// selected copies start hidden.
		_arrowLeftTransform = nextArrowRenderer.selfTransform;
		_arrowRightTransform = previousArrowRenderer.selfTransform;
		Vector3 arrowScale = previousArrowRenderer.selfTransform.localScale;
		arrowScale.x = -1;
		_arrowRightTransform.localScale = arrowScale;
		previousSelectArrowRenderer.selfTransform.localScale = arrowScale;
		
		_arrowLeftTransform.gameObject.AddComponent( typeof( BoxCollider ) );
		BoxCollider leftArrowBC = _arrowLeftTransform.GetComponent<BoxCollider>();
		// Each collider is arrowXMargin * 2 by arrowYMargin * 2, which is 108 by 64.
		leftArrowBC.size = new Vector3( arrowXMargin * 2, arrowYMargin * 2, 0 );
		
		_arrowRightTransform.gameObject.AddComponent( typeof( BoxCollider ) );
		BoxCollider rightArrowBC = _arrowRightTransform.GetComponent<BoxCollider>();
		rightArrowBC.size = new Vector3( arrowXMargin * 2, arrowYMargin * 2, 0 );

		// The arrow colliders fill the last two entries of the base's _boxColliders: left goes
		// last and right second to last. This requires that array to have at least two slots.
		int bcLength = _boxColliders.Length;
		_boxColliders[bcLength-1] = leftArrowBC;
		_boxColliders[bcLength-2] = rightArrowBC;
		
		float margin = 64;
		float margin2 = 100;
		float leftX = rect.x + rect.width / 2;
		float listTileY = 480;

		float frameDialogWidthMargin = 100;
		float frameDialogHeightMargin = 80;
		// The dialog is inset by 100 on each side horizontally and 80 vertically. It is
		// (rect.width - 200) by (rect.height - 160) and placed at (100, 80). It is parented to
		// parent rather than _selfTransform, so ReleaseSelf releases it separately.
		_frameDialog = new FrameDialog( FrameType.MercenaryInvenDialog, new Rect( 0, 0, rect.width - frameDialogWidthMargin * 2, rect.height - frameDialogHeightMargin * 2 ), parent );
		_frameDialog.selfTransform.name = "ListSlotBG";
		_frameDialog.selfTransform.localPosition = new Vector3( frameDialogWidthMargin, frameDialogHeightMargin );
		
		string path = "Prefab/Prototype/MercenaryHireListElement";
		_listItems = new MercenaryHireListElement[_numberOfMaxShownItem];
		
		// This cast succeeds only if the array passed in was created as MercenaryHireListData[];
		// otherwise it throws InvalidCastException.
		MercenaryHireListData[] mercHireListData = (MercenaryHireListData[])_dataArray;
		int dataLength = mercHireListData.Length;
		int portion1 = _numberOfMaxShownItem;
		if( portion1 > dataLength )
			portion1 = dataLength;
		
		if( _numberOfMaxShownItem > 0 )
		{
		for( int i = 0; i < _numberOfMaxShownItem; ++i )
		{
			GameObject listElement = GameObject.Instantiate( Resources.Load( path, typeof( GameObject ) ) ) as GameObject;
			listElement.name = "LinearListItem_" + i;
			Transform childTrans = listElement.transform;
			childTrans.parent = _selfTransform;
			// Slots are stacked downward from y = 480 in steps of 164 (64 + 100). Slot 0 sits at
			// 480, slot 1 at 316 and slot 2 at 152. Because i is always below _row, i % _row is
			// just i.
			childTrans.localPosition = new Vector3(  leftX, listTileY - ( margin + margin2 ) * ( i % _row ), childTrans.position.z );
			EasyMotion2D.SpriteRenderer mainImage = childTrans.Find( "MainImage" ).GetComponent<EasyMotion2D.SpriteRenderer>();
			EasyMotion2D.SpriteRenderer mainFrame = childTrans.Find( "MainFrame" ).GetComponent<EasyMotion2D.SpriteRenderer>();
			EasyMotion2D.BitmapFontTextRenderer mainText = childTrans.Find( "Story" ).GetComponent<EasyMotion2D.BitmapFontTextRenderer>();
			mainText.font =GameManager.instance.LanguageFont;
			
			EasyMotion2D.SpriteAsset basicUI = Resources.Load( "SpriteAssets/BD_Inner_Assets", typeof( EasyMotion2D.SpriteAsset ) ) as EasyMotion2D.SpriteAsset;
			EasyMotion2D.SpriteGroup[] foundSpriteGroup = basicUI.spriteGroups;
			// The frame sprite is taken from a fixed group and frame index of the BD_Inner_Assets
			// sprite asset.
			EasyMotion2D.Sprite[] uiSprites = foundSpriteGroup[6].frames;

				mainImage.anchor = EasyMotion2D.SpriteRendererAnchor.MiddleCenter;
				mainImage.Clear();
				// Slots past the end of the data get no sprite, a hidden image and frame, and an
				// empty story.
				if( i < dataLength )
					mainImage.AttachSprite( mercHireListData[i].sprite );
				else
					mainImage.visible = false;
				
				EasyMotion2D.Sprite btnUIBGBG = uiSprites[44];
				mainFrame.Clear();
				mainFrame.AttachSprite( btnUIBGBG );
				mainFrame.visible = i < dataLength;
			
			mainText.text = i < dataLength ? mercHireListData[i].story : string.Empty;
			
			// The frame, image and story text get depths 37, 38 and 41. The story shares depth 41
			// with the page counter.
			mainImage.depth = 38;
			mainFrame.depth = 37;
			mainText.depth = 41;
			
			_listItems[i] = new MercenaryHireListElement( childTrans, mainImage, mainFrame, mainText );
						
			AddImage( mainImage );
			AddImage( mainFrame );
			AddText( mainText );
		}
		}
	}
	/// <summary>
	/// Clears the page text and releases the frame dialog before the base cleanup. Both are
	/// null-checked, so a repeated call skips them.
	/// </summary>
	public void ReleaseSelf()
	{
		if( _pageTextRenderer != null )
		{
			_pageTextRenderer.Clear();
			_pageTextRenderer = null;
		}
		
		if( _frameDialog != null )
		{
			_frameDialog.ReleaseSelf();
			_frameDialog = null;
		}
		
		base.ReleaseSelf();
	}
	
	/// <summary>
	/// Must run before ReleaseSelf, which sets _frameDialog to null.
	/// </summary>
	public void SetActivateListSlotBG( bool objectActive )
	{
		_frameDialog.selfTransform.gameObject.SetActiveRecursively( objectActive );
	}
	
	/// <summary>
	/// Returns false once UpdateList or ScrollList has set _dataArray to null, as well as for an
	/// empty array.
	/// </summary>
	public bool IsHaveHirableMerc()
	{
		if( _dataArray != null && _dataArray.Length > 0 )
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// Shows page _currentPage. For example, with row 3 on page 1, slots 0 to 2 show data 3 to 5;
	/// if there are only 5 items, slot 2 is hidden. With no pages, the data is set to null, only
	/// slot 0's image and frame are hidden, and the counter text is left as it was.
	/// </summary>
	protected override void ScrollList()
	{
		int tmpCurrentPage = _currentPage;
		if( _totalPage > 0 )
		{
		tmpCurrentPage++;
		string pageText = ( tmpCurrentPage ) + "/" + ( _totalPage );
		_pageTextRenderer.text = pageText;
		int col = _row;
			int shownCountStart = _currentPage * col;
			MercenaryHireListElement[] portionItems = (MercenaryHireListElement[])_listItems;
			int dataLength = _dataArray.Length;
			// The loop covers the smaller of the slot count and the data count, so with 2 items
			// and 3 slots, slot 2 is not touched here.
			int portion1 = _numberOfMaxShownItem;
			if( portion1 > dataLength )
				portion1 = dataLength;
			for( int i = 0; i < portion1; ++i )
			{
				if(shownCountStart + i < _dataArray.Length)
				{
					MercenaryHireListData objectData = (MercenaryHireListData)_dataArray[shownCountStart+i];
					portionItems[i].mainImageRenderer.visible = true;
					portionItems[i].mainImageRenderer.Clear();
					portionItems[i].mainImageRenderer.AttachSprite( objectData.sprite );
					
					portionItems[i].mainFrameRenderer.visible = true;
					portionItems[i].storyTextRenderer.text = objectData.story;
				}
				else
				{
					portionItems[i].mainImageRenderer.visible = false;
					portionItems[i].mainFrameRenderer.visible = false;
					portionItems[i].storyTextRenderer.text = string.Empty;
				}
			}
		}
		else if( _listItems != null )
		{
			_dataArray= null;
			MercenaryHireListElement[] portionItems = (MercenaryHireListElement[])_listItems;
			if( portionItems[0] != null )
			{
				portionItems[0].mainImageRenderer.visible = false;
				portionItems[0].mainFrameRenderer.visible = false;
			}
		}
	}
	
	/// <summary>
	/// Builds the selection's absolute index as the page start plus the selected slot. For example,
	/// page 2 with 3 slots and slot 1 selected gives 7. Returns null if that index is negative, the
	/// data is null, or the index is past the end.
	/// </summary>
	public ListElementData GetCurrentDescData()
	{
		int firstItem = _currentPage * _numberOfMaxShownItem;
		int currentItem = firstItem + _currentSelectIndex;
		
		if( currentItem >= 0 )
		{
			if( _dataArray != null && currentItem < _dataArray.Length )
			{
				CRListItemData currentMercData = _dataArray[currentItem];
				return new ListElementData( currentMercData.elementType, currentMercData.index, currentItem );
			}
		}
		else
		{
			return null;
		}

		return null;
	}
	
	/// <summary>
	/// Null input resets to zero pages. Otherwise the page count is recomputed as in the
	/// constructor. Either way the list returns to page 0 and redraws before _buildingController is
	/// notified.
	/// </summary>
	public override void UpdateList( CRListItemData[] dataArray )
	{
		_dataArray = dataArray;
		
		if( dataArray != null )
		{
			_totalPage = dataArray.Length / _row;
			if( _totalPage * _row < dataArray.Length )
			{
				_totalPage++;
			}
			_currentPage = 0;
			ScrollList();
			
			//페이지가 하나만 있으면 1/1로 표시된다.
			if( _totalPage > 0 )
				_buildingController.PageScroll( ListElementType.MercenaryHireList, _dataArray[0].index );
			else
			{
				// For an empty array ScrollList has already set _dataArray to null; the controller
				// then receives -1 in place of an item index.
				_dataArray = null;
				_buildingController.PageScroll( ListElementType.MercenaryHireList, -1 );
			}
		}
		else
		{
			_totalPage = 0;
			_currentPage = 0;
			ScrollList();
			_buildingController.PageScroll( ListElementType.MercenaryHireList, -1 );
		}
	}
}
