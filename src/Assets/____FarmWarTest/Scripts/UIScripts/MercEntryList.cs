/*
 * Holds list items and builds a single row of drop-target slots laid out from the rect's left edge
 * near its top. Each slot gets its image straight from the matching data entry, plus a frame and a
 * selection sprite from frame group 6 of BD_Inner_Assets. SetValidRect passes the placed rect to
 * the barrack controller as its entry rect, and UpdateList redraws the slot images.
 */
using UnityEngine;

public class MercEntryListItemData : CRListItemData
{
	/// <summary>
	/// Adds nothing to the base item data; it only passes type, index and sprite through.
	/// </summary>
	public MercEntryListItemData( ListElementType elementType, int index, EasyMotion2D.Sprite sprite ) : base( elementType, index, sprite ) {}
	public void ReleaseSelf()
	{
		base.ReleaseSelf();
	}
}

public class MercEntryList : SinglePageList
{
	public MercEntryList( MercEntryListItemData[] dataArray, Rect rect, int maxItem, Transform parent ) : base( maxItem, rect, true, parent ) 
	{
		_selfTransform.name = "MercEntryList";
		_dataArray = dataArray;
		_numberOfMaxShownItem = maxItem;
		_listItems = new PortionItemComponent[_numberOfMaxShownItem];
		float remainGap = 10f;
		float margin = 4;
		float itemWidth = 128;
		// The first slot's centre is inset by the 10-unit gap plus half of the 128-unit item
		// width, which gives 74, and slots step by 132 (128 + 4), so they sit at 74, 206, 338 and
		// so on. y puts the row's top 10 units below the rect's height.
		float x = remainGap + itemWidth/2;
		float y = rect.height - itemWidth/2 - remainGap;

		for( int i = 0; i < _numberOfMaxShownItem; ++i )
		{
			GameObject listElement = GameObject.Instantiate( Resources.Load( "Prefab/Prototype/BaseListElement", typeof( GameObject ) ) ) as GameObject;
			listElement.name = i.ToString();
			listElement.tag = "Dropable";
			Transform childTrans = listElement.transform;
			childTrans.parent = _selfTransform;
			BoxCollider bd = childTrans.GetComponent<BoxCollider>();
			// The hit area is set to 100 by 100 whatever size the prefab's collider had.
			bd.size = new Vector3( 100, 100, 1 );			
			childTrans.localPosition = new Vector3( x + ( itemWidth + margin ) * i, y, childTrans.position.z );
			
			EasyMotion2D.SpriteRenderer mainImage = childTrans.Find( "MainImage" ).GetComponent<EasyMotion2D.SpriteRenderer>();
			EasyMotion2D.SpriteRenderer mainFrame = childTrans.Find( "MainFrame" ).GetComponent<EasyMotion2D.SpriteRenderer>();
			EasyMotion2D.SpriteRenderer mainSelect = childTrans.Find( "MainSelect" ).GetComponent<EasyMotion2D.SpriteRenderer>();

			EasyMotion2D.SpriteAsset levelChoiceUI = Resources.Load( "SpriteAssets/BD_Inner_Assets", typeof( EasyMotion2D.SpriteAsset ) ) as EasyMotion2D.SpriteAsset;
			EasyMotion2D.SpriteGroup[] foundSpriteGroup = levelChoiceUI.spriteGroups;
			EasyMotion2D.Sprite[] uiSprites = foundSpriteGroup[6].frames;
			
			mainImage.anchor = EasyMotion2D.SpriteRendererAnchor.MiddleCenter;
			mainImage.depth = 38;
			mainImage.Clear();
			// Reads _dataArray[i] for each slot, so the array passed in needs at least maxItem
			// entries.
			mainImage.AttachSprite( _dataArray[i].sprite );
			
			EasyMotion2D.Sprite btnUIBGBG = uiSprites[44];
			mainFrame.Clear();
			mainFrame.AttachSprite( btnUIBGBG );
			
			EasyMotion2D.Sprite btnUISelectNormal = uiSprites[46];
			mainSelect.Clear();
			mainSelect.AttachSprite( btnUISelectNormal );
			
			mainImage.depth = 38;
			mainFrame.depth = 37;
			// With select at 35, below the frame's 37 and the image's 38, the three layers keep a
			// fixed stacking order.
			mainSelect.depth = 35;

			_listItems[i] = new PortionItemComponent( childTrans, mainImage, mainFrame, mainSelect );
						
			AddImage( mainImage );
			AddImage( mainFrame );
			AddImage( mainSelect );
			_boxColliders[i] = childTrans.GetComponent<BoxCollider>();
		}
	}
	
	public void ReleaseSelf()
	{
		base.ReleaseSelf();
	}
	
	protected override void SetValidRect()
	{
		// Shifts the current rect by the list's world position less the camera's current x, then
		// lowers y by half the height, before it is handed to the controller.
		_validRect.x += _selfTransform.position.x - CameraUtil.instance.CurrentPositionX();
		_validRect.y += _selfTransform.position.y;
		_validRect.y -= _validRect.height * 0.5f;
		
		( _buildingController as BarrackController ).mercEntryRect = _validRect;
	}
	
	public override void UpdateList( CRListItemData[] dataArray )
	{
		_dataArray = dataArray;
		Refresh();
	}
	
	protected override void Refresh()
	{
		// Redraws each slot from the new array by index, so that array must be at least as long as
		// the slot list.
		for( int i = 0, count = _listItems.Length; i < count; ++i )
		{
			_listItems[i].mainImageRenderer.Clear();
			_listItems[i].mainImageRenderer.AttachSprite( _dataArray[i].sprite );
		}
	}
	
	protected class PortionItemComponent : CRListElement
	{
		public PortionItemComponent( Transform selfTransform, EasyMotion2D.SpriteRenderer mainImageRenderer, EasyMotion2D.SpriteRenderer mainFrameRenderer, EasyMotion2D.SpriteRenderer mainSelectRenderer ) : base( selfTransform, mainImageRenderer, mainFrameRenderer, mainSelectRenderer ){}
	}
}
