/*
 * Builds a centred row of drop-target slots from one list-element prefab and dresses them with
 * sprites from frame group 6 of the BD_Inner_Assets asset. Each slot's image, frame and selection
 * renderers go into a PortionItemComponent and are registered with AddImage, and the slot's box
 * collider is stored for hit-testing. SetValidRect hands the placed rect to the barrack
 * controller, and UpdateList redraws the slot images from a new data array.
 */
using UnityEngine;

public class ItemSlotList : SinglePageList
{
	public ItemSlotList( ItemSlotListItem[] dataArray, Rect rect, int maxItem, Transform parent ) : base( maxItem, rect, true, parent ) 
	{
		_selfTransform.name = "ItemSlotList";
		_dataArray = dataArray;
		_numberOfMaxShownItem = maxItem;
		_listItems = new PortionItemComponent[_numberOfMaxShownItem];
		
		float x = rect.x + rect.width/2;
		float margin = 64;
		float margin2 = 24;
		// Slots sit 88 units apart (64 + 24), and the first is shifted left by half the row's span
		// so the row centres on x; with maxItem 5 they land at x-176, x-88, x, x+88 and x+176.
		float tmpX = ( x - margin * ( maxItem - 1 ) * 0.5f ) - margin2 * ( maxItem - 1 ) * 0.5f;
		float y = rect.y;
		
		EasyMotion2D.SpriteAsset bd_BuildingAsset = Resources.Load( "SpriteAssets/BD_Inner_Assets", typeof( EasyMotion2D.SpriteAsset ) ) as EasyMotion2D.SpriteAsset;
		EasyMotion2D.Sprite[] uiSprites = bd_BuildingAsset.spriteGroups[6].frames;		
		for( int i = 0; i < _numberOfMaxShownItem; ++i )
		{
			GameObject listElement = GameObject.Instantiate( Resources.Load( "Prefab/Prototype/BaseListElement", typeof( GameObject ) ) ) as GameObject;
			listElement.name = i.ToString();
			listElement.tag = "Dropable";
			Transform childTrans = listElement.transform;
			childTrans.parent = _selfTransform;
			
			// Only x and y come from the layout; z keeps the prefab's own value.
			childTrans.localPosition = new Vector3( tmpX + ( margin + margin2 ) * i, y, childTrans.position.z );
			
			EasyMotion2D.SpriteRenderer mainImage = childTrans.Find( "MainImage" ).GetComponent<EasyMotion2D.SpriteRenderer>();
			EasyMotion2D.SpriteRenderer mainFrame = childTrans.Find( "MainFrame" ).GetComponent<EasyMotion2D.SpriteRenderer>();
			EasyMotion2D.SpriteRenderer mainSelect = childTrans.Find( "MainSelect" ).GetComponent<EasyMotion2D.SpriteRenderer>();
			
			mainImage.anchor = EasyMotion2D.SpriteRendererAnchor.MiddleCenter;
			mainImage.Clear();
			
			// Image, frame and selection get distinct depths (38, 37, 36), so the three layers
			// always stack in the same order.
			mainImage.depth = 38;

			EasyMotion2D.Sprite btnUIBGBG = uiSprites[43];
			mainFrame.Clear();
			mainFrame.AttachSprite( btnUIBGBG );
			
			mainFrame.depth = 37;

			EasyMotion2D.Sprite btnUISelectNormal = uiSprites[47];
			mainSelect.Clear();
			mainSelect.AttachSprite( btnUISelectNormal );
			
			mainSelect.depth = 36;
			
			_listItems[i] = new PortionItemComponent( childTrans, mainImage, mainFrame, mainSelect );
						
			AddImage( mainImage );
			AddImage( mainFrame );
			AddImage( mainSelect );
			_boxColliders[i] = childTrans.GetComponent<BoxCollider>();
		}
		
		// The starting icons are set on slots 0 to 4 by fixed index, so maxItem must be at least
		// 5.
		_listItems[0].mainImageRenderer.AttachSprite( uiSprites[42] );
		_listItems[1].mainImageRenderer.AttachSprite( uiSprites[39] );
		_listItems[2].mainImageRenderer.AttachSprite( uiSprites[36] );
		_listItems[3].mainImageRenderer.AttachSprite( uiSprites[37] );
		_listItems[4].mainImageRenderer.AttachSprite( uiSprites[38] );
	}
	
	public void ReleaseSelf()
	{
		base.ReleaseSelf();
	}
	
	protected override void SetValidRect()
	{
		// Offsets the current rect by the list's world position minus the camera's current x, so
		// the rect follows camera scroll, then lowers y by half the rect's height.
		_validRect.x += _selfTransform.position.x - CameraUtil.instance.CurrentPositionX();
		_validRect.y += _selfTransform.position.y;
		_validRect.y -= _validRect.height * 0.5f;
		
		( _buildingController as BarrackController ).itemSlotRect = _validRect;
	}
	
	public override void UpdateList( CRListItemData[] dataArray )
	{
		_dataArray = dataArray;
		Refresh();
	}
	
	protected override void Refresh()
	{
		// Reads _dataArray[i] for every slot, so the data array needs at least as many entries as
		// there are slots.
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
