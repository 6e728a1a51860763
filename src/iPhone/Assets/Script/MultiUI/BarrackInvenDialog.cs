/*
 * Builds the barrack inventory frame: a title showing money, a centred message for when there are
 * no free mercenaries, and a TabDialog whose tab 0 holds a grid of owned items and tab 1 a list of
 * owned mercenaries. The constructor also works out where the item list sits on screen and stores
 * it on the BarrackController as invenRect. Later calls rebuild either list from the current
 * profile, turn page-relative indices into whole-list indices, and show or hide the message by tab
 * and by whether any mercenary is free. SetBuildingController must run before OwnItemListUpdate,
 * which casts the stored controller.
 */
using UnityEngine;
using EasyMotion2D;

public class BarrackInvenDialog : TabFrameDialog
{
	private DialogTitle _dialogTitle;
	
	private TabDialog _tabDialog;
	private GridList _itemBagList;
	private MercOwnList _mercenaryList;
	
	private BitmapFontTextRenderer _nothingMercInvenTextRenderer;
	
	public BarrackInvenDialog(DialogTitleType titleType, Rect rect, int numberOfTab, BarrackController barrackController, Transform parent) : base(FrameType.MercenaryInvenDialog, rect, Values.TOWN_INNER_BD_BG_COLOR, parent)
	{
		_selfTransform.name = "MercenaryInvenDialog";
		_selfTransform.localPosition = new Vector3(rect.x, rect.y, 1f);
		
		float frame_margin = 18f;
		// The title rect has zero height, and its top sits 18 units under the frame top.
		Rect titleRect 			= new Rect(frame_margin, rect.height-frame_margin, rect.width-frame_margin*2, 0f);
		_dialogTitle 			= new DialogTitle(titleType, titleRect, _selfTransform);
		_dialogTitle.UpdateMoney();
		
		string nothingMercText 	= TextManager.GetText("Barrack_NothingFreeAgent");
		
		CRText crOutPostNameText = new CRText(true, new Vector3(rect.width*.5f, rect.height*.5f, 0f), 	nothingMercText,
			"NanumMyungjo",	24f, Color.white, 41,
			SpriteRendererAnchor.MiddleCenter,	"Name",	_selfTransform);
		// The renderer is kept so tab changes and mercenary checks can show or hide this message
		// later.
		AddText(_nothingMercInvenTextRenderer = crOutPostNameText.render);
		
		float bottom_margin		= frame_margin;
		float top_margin		= frame_margin;
		float title_height		= 80f;
		float title_margin		= 96f;
		// Example: a 600-high frame gives a 424-high tab area, and subtracting the 90-unit list
		// title gives a 334-high list.
		float invenListHeight	= rect.height - title_height - title_margin;
		
		Rect invenListRect 		= new Rect(bottom_margin, top_margin, rect.width - bottom_margin*2, invenListHeight);
		
		bool isActivatedMask = false;
		if(isActivatedMask)
		{
			float maskMargin = 10f;
			invenListRect.x 		+= maskMargin;
			invenListRect.y 		+= maskMargin;
			invenListRect.width 	-= maskMargin*2f;
			invenListRect.height 	-= maskMargin*2f;
			_tabDialog = new TabDialog(TabSizeType.Large, isActivatedMask, maskMargin, invenListRect, numberOfTab, 4f, _selfTransform);
		}
		else
		{
			_tabDialog = new TabDialog(TabSizeType.Large, invenListRect, numberOfTab, 4f, _selfTransform);
		}
		
		// TabSelected below is this dialog's override that reacts when the tab changes.
		_tabDialog.tabParentDialog = this;
		_tabDialog.buildingController = barrackController;
		// Item Bag;
		
		ItemIndexType[] itemIndex = GameManager.instance.currentProfile._ownItems;
		// Grid slot i matches profile slot i, and None entries leave a null slot, which keeps
		// positions aligned for GetItemRealIndex.
		int numberOfItems = itemIndex.Length;
		
		GridListItem[] listItems = new GridListItem[numberOfItems];
		for(int i = 0; i < numberOfItems; i++)
		{
			if(itemIndex[i] != ItemIndexType.None)
			{
				ItemUsingClassType itemUsingClass = CRItemData.GetItemUsingClass(itemIndex[i]);
				ListElementType elementType = GameManager.instance.GetListElementType(itemUsingClass);
				listItems[i] = new GridListItem(elementType, (int)itemIndex[i] ,CRItemData.GetSprite(itemIndex[i]));
			}
		}
		
		float rowMargin				= 28f;
		float listTitleHeight		= 36f + 13f*2 + rowMargin;
		Rect itemListRect 			= new Rect(0f, 72f, invenListRect.width, invenListRect.height - listTitleHeight);
		_itemBagList	 			= new GridList(listItems, itemListRect, 3, 3, true, true, _tabDialog.selfTransform);
		_itemBagList.selfTransform.name = "ItemBagList";
		
		// A null result leaves listData null, and MercOwnList receives it as is.
		MercenaryId[] mercIds = GameManager.instance.GetOwnMercenaries(false);
		MercenaryListData[] listData = null;
		if(mercIds != null)
		{
			int numberOfMercenaries	= mercIds.Length;
			listData = new MercenaryListData[numberOfMercenaries];
			for(int i = 0; i < numberOfMercenaries; i++)
			{
				BaseCharacterData characterData = CharacterDataPool.instance.GetCharacterData(mercIds[i]);
				Sprite mercenaryPortrait = GameManager.instance.GetMercenaryPortrait(false, mercIds[i]);
				
				listData[i] = new MercenaryListData(ListElementType.MercenaryOwn, (int)mercIds[i], mercenaryPortrait,
					mercIds[i].ToString(), characterData.status.level, characterData.classType.ToString(),
					characterData.status.totalAtk, characterData.status.totalDef);
			}
		}
		
		// Both lists share the same rect, since only one tab shows at a time.
		_mercenaryList = new MercOwnList(listData, itemListRect, 3, _tabDialog.selfTransform);
		
		// Tab numbers matter: TabSelected and MercenaryListUpdate treat 1 as the mercenary tab.
		_tabDialog.SetTabList(0, _itemBagList);
		_tabDialog.SetTabList(1, _mercenaryList);
		
		// Turns the list rect into a position relative to the camera, then stretches it 100 units
		// downward. Example: list y 72 in a dialog at y 50 gives 122, then 22, with the height
		// grown by 100.
		itemListRect.x 		+= _selfTransform.position.x - CameraUtil.instance.CurrentPositionX();
		itemListRect.y 		+= _selfTransform.position.y;
		itemListRect.y 		-= 100f;
		itemListRect.height	+= 100f;
		
		barrackController.invenRect  = itemListRect;
	}
	
	public void ReleaseSelf()
	{
		// Child parts are released and nulled before the base release.
		if(_dialogTitle != null)	{	_dialogTitle.ReleaseSelf();		_dialogTitle	= null;	}
		if(_tabDialog != null)		{	_tabDialog.ReleaseSelf();		_tabDialog		= null;	}
		if(_itemBagList != null)	{	_itemBagList.ReleaseSelf();		_itemBagList	= null;	}
		if(_mercenaryList != null)	{	_mercenaryList.ReleaseSelf();	_mercenaryList	= null;	}
		
		if(_nothingMercInvenTextRenderer != null)	{	_nothingMercInvenTextRenderer.Clear();	_nothingMercInvenTextRenderer = null;	}
		
		base.ReleaseSelf();
	}
	
	public TabDialog tabDialog { get{ return _tabDialog; } }
	
	public int GetItemInvenCurrentPage()
	{
		return _itemBagList.GetCurrentPage();
	}
	
	public int GetMaxItemInAPage()
	{
		return _itemBagList.GetMaxItemInAPage();
	}
	
	public int GetMercInvenCurrentPage()
	{
		return _mercenaryList.GetCurrentPage();
	}
	
	public bool IsShowItemCurrentPage(int index)
	{
		// Integer division finds the item's page. With 9 items per page, index 20 lands on page 2.
		int indexPage = index / _itemBagList.GetMaxItemInAPage();
		
		if(indexPage == _itemBagList.GetCurrentPage())
			return true;
		
		return false;
	}
	
	public void TabEnabling(int num)
	{
		_tabDialog.TabEnabling(num);
	}
	
	/// <summary>
	/// Turns a slot on the visible page into a whole-list index. Page 2 with 9 per page and slot 4
	/// gives 22.
	/// </summary>
	public int GetItemRealIndex(int index)
	{
		int currentPage = _itemBagList.GetCurrentPage();
		int maxItemInAPage = _itemBagList.GetMaxItemInAPage();
		int result = (currentPage*maxItemInAPage)+index;
		
		return result;
	}
	
	public void SelectInvenMerc(int slotNum)
	{
		_mercenaryList.SelectElement(slotNum);
	}
	
	public void SelectInvenItem(int slotNum)
	{
		_itemBagList.SelectElement(slotNum);
	}
	
	public void ActivateListener(bool on)
	{
		_itemBagList.ActivateListener(on);
		_mercenaryList.ActivateListener(on);
	}
	
	public void SetActivate(bool touchActive, bool objectActive)
	{
		_tabDialog.SetActivate(touchActive, objectActive);
	}
	
	public void UpdateMoney()
	{
		_dialogTitle.UpdateMoney();
	}
	
	public void OwnItemListUpdate()
	{
		ItemIndexType[] itemIndex = GameManager.instance.currentProfile._ownItems;
		int numberOfItems = itemIndex.Length;
		
		GridListItem[] listItems = new GridListItem[numberOfItems];
		
		// The controller must be a BarrackController, or this cast throws.
		MercenaryId selectedMercenaryId = ((BarrackController)_buildingController).selectedEntryMercenary;
		ClassType selectedMercenaryClassType = GameManager.instance.GetClassType(selectedMercenaryId);
		
		for(int i = 0; i < numberOfItems; i++)
		{
			if(itemIndex[i] != ItemIndexType.None)
			{
				ItemUsingClassType itemUsingClass = CRItemData.GetItemUsingClass(itemIndex[i]);
				ListElementType elementType = GameManager.instance.GetListElementType(itemUsingClass);
				// Items the selected entry mercenary cannot equip are still listed but carry the
				// extra true flag.
				if(CRItemData.IsEquipableItem(selectedMercenaryClassType, itemIndex[i]))
				{
					listItems[i] = new GridListItem(elementType, (int)itemIndex[i] ,CRItemData.GetSprite(itemIndex[i]));
				}
				else
				{
					listItems[i] = new GridListItem(elementType, (int)itemIndex[i] ,CRItemData.GetSprite(itemIndex[i]), true);
				}
			}
		}
		
		_itemBagList.UpdateList(listItems);
	}
	
	public void MercenaryListUpdate()
	{
		MercenaryId[] mercIds = GameManager.instance.GetOwnMercenaries(false);
		
		if(mercIds != null && mercIds.Length > 0)
		{
			int numberOfMercenaries	= mercIds.Length;
			
			// The list is turned on only while the mercenary tab is open. This branch leaves the
			// message as it is, and CheckOwnMercVacant decides it.
			if(_tabDialog.currentSelectedTab == 1) _mercenaryList.SetActivate(true, true);
			
			MercenaryListData[] listData	= new MercenaryListData[numberOfMercenaries];
			for(int i = 0; i < numberOfMercenaries; i++)
			{
				BaseCharacterData characterData = CharacterDataPool.instance.GetCharacterData(mercIds[i]);
				Sprite mercenaryPortrait = GameManager.instance.GetMercenaryPortrait(false, mercIds[i]);
				
				listData[i] = new MercenaryListData(ListElementType.MercenaryOwn, (int)mercIds[i], mercenaryPortrait,
					mercIds[i].ToString(), characterData.status.level, characterData.classType.ToString(),
					characterData.status.totalAtk, characterData.status.totalDef);
			}
			
			_mercenaryList.UpdateList(listData);
		}
		else
		{
			// With no mercenaries, the list is emptied and the message is shown.
			if(_mercenaryList != null)	_mercenaryList.UpdateList(null);
			_nothingMercInvenTextRenderer.visible = true;
		}
	}
	
	public override void SetBuildingController(BuildingController buildingController)
	{
		// Both lists get the same controller that OwnItemListUpdate later reads.
		_buildingController = buildingController;
		_itemBagList.buildingController 	= _buildingController;
		_mercenaryList.buildingController 	= _buildingController;
	}
	
	public void ResetComponents()
	{
		_tabDialog.ResetTabState();
	}
	
	public override void TabSelected(int tabNumber)
	{
		// The item tab never shows the mercenary message. Any other tab rebuilds the mercenary
		// list first and then checks for free mercenaries.
		if(tabNumber == 0)
		{
			_nothingMercInvenTextRenderer.visible = false;
		}
		else
		{
			MercenaryListUpdate();
			CheckOwnMercVacant();
		}
	}
	
	public void CheckOwnMercVacant()
	{
		// Free mercenaries turn the arrows on and hide the message; none turns the arrows off and
		// shows it.
		if(_mercenaryList.IsHaveFreeMerc())
		{
			if(_tabDialog.currentSelectedTab == 1) _mercenaryList.SetActivate(true, true);
			_mercenaryList.SetVisibleArrow(true);
			_nothingMercInvenTextRenderer.visible			= false;
		}
		else
		{
			_mercenaryList.SetVisibleArrow(false);
			_nothingMercInvenTextRenderer.visible = true;
		}
	}
}
