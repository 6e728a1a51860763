/*
 * Builds the forge's tabbed item window: a title with the player's money and a tab dialog holding
 * four grid lists, namely buyable weapons, armors and accessories on tabs 0 to 2 and the player's
 * owned items for selling on tab 3. Each list is built by turning an array of item indexes into
 * GridListItems, and the Update methods repeat that conversion against current data and push the
 * result with UpdateList. The constructor gives the tab dialog the forge controller, while
 * SetBuildingController later hands a controller to each list. IsBuyingPage depends on the sell
 * list staying at tab index 3.
 */
using UnityEngine;

public class ForgeInvenDialog : TabFrameDialog
{
	//--------------------------------------------------------------------------
	// Protected Members.
	//--------------------------------------------------------------------------
	private DialogTitle _dialogTitle;
	private TabDialog _tabDialog;
	private GridList _weaponList;
	private GridList _armorList;
	private GridList _accessoryList;
	private ForgeSellList _sellList;
	
	//--------------------------------------------------------------------------
	// Public Methods.
	//--------------------------------------------------------------------------
	//--------------------------------------------------------------------------
	// Constructor.
	//--------------------------------------------------------------------------
	public ForgeInvenDialog(DialogTitleType titleType, Rect rect, int numberOfTab, ForgeController forgeController, Transform parent)
		: base(FrameType.MercenaryInvenDialog, rect, Values.TOWN_INNER_BD_BG_COLOR, parent)
	{
		_selfTransform.name = "ForgeInvenDialog";
		// Positions the dialog at the rect's origin with a depth of 1.
		_selfTransform.localPosition = new Vector3(rect.x, rect.y, 1f);
		
		float padding = 18f;
		// Setup dialog title.
		Rect titleRect = new Rect(padding, rect.height - padding, rect.width - padding * 2f, 0f);
		_dialogTitle = new DialogTitle(titleType, titleRect, _selfTransform);
		_dialogTitle.UpdateMoney();
		
		float x = padding, y = padding;
		float bottomButtonHeight = 80f;
		float deckButtonHeight = 96f;
		// Room left after the bottom buttons and deck area; for a rect 800 high this gives 800 -
		// 80 - 96 = 624.
		float height = rect.height - bottomButtonHeight - deckButtonHeight;
		Rect tabContainerRect = new Rect(x, y, rect.width - padding * 2f, height);
		
		bool shadow = false;
		if (shadow)
		{
			float size = 10f;
			tabContainerRect.x += size;
			tabContainerRect.y += size;
			tabContainerRect.width -= size * 2f;
			tabContainerRect.height -= size * 2f;
			
			// Setup tab dialog.
			_tabDialog = new TabDialog(TabSizeType.Small, shadow, size, tabContainerRect, numberOfTab, 4f, _selfTransform);
		}
		else
		{
			// Setup tab dialog.
			_tabDialog = new TabDialog(TabSizeType.Small, tabContainerRect, numberOfTab, 4f, _selfTransform);
		}
		
		// Lets the tab dialog reach back to this window and to the forge controller for tab
		// events.
		_tabDialog.tabParentDialog = this;
		_tabDialog.buildingController = forgeController;
		
		float tabIconHeight = 28f;
		float tabBottomRenderArea = 62f;
		
		// Set listItems.
		ItemIndexType[] weaponIndexes = CRItemData.GetBuyableWeapons();
		int length = weaponIndexes.Length;
		// Same length as the source array; entries equal to None stay null, so each slot keeps the
		// position of its source index.
		GridListItem[] weaponGridItems = new GridListItem[length];
		for (int n = 0; n < length; n++)
		{
			if (weaponIndexes[n] != ItemIndexType.None)
			{
				ItemUsingClassType usingClassType = CRItemData.GetItemUsingClass(weaponIndexes[n]);
				ListElementType listElement = GameManager.instance.GetListElementType(usingClassType);
				weaponGridItems[n] = new GridListItem(listElement, (int)weaponIndexes[n], CRItemData.GetSprite(weaponIndexes[n]));
			}
		}
		// Every list starts 72 up inside the tab area and is 90 shorter than it (62 bottom area
		// plus 28 tab icon row), so a 624-high container yields a 534-high grid.
		_weaponList = new GridList(weaponGridItems, new Rect(0f, 72f, tabContainerRect.width, tabContainerRect.height - tabBottomRenderArea - tabIconHeight),
			5, 4, false, false, _tabDialog.selfTransform);
		
		ItemIndexType[] armorIndexes = CRItemData.GetBuyableArmors();
		length = armorIndexes.Length;
		GridListItem[] armorGridItems = new GridListItem[length];
		for (int n = 0; n < length; n++)
		{
			if (armorIndexes[n] != ItemIndexType.None)
			{
				ItemUsingClassType usingClassType = CRItemData.GetItemUsingClass(armorIndexes[n]);
				ListElementType listElement = GameManager.instance.GetListElementType(usingClassType);
				armorGridItems[n] = new GridListItem(listElement, (int)armorIndexes[n], CRItemData.GetSprite(armorIndexes[n]));
			}
		}
		_armorList = new GridList(armorGridItems, new Rect(0f, 72f, tabContainerRect.width, tabContainerRect.height - tabBottomRenderArea - tabIconHeight),
			5, 4, false, false, _tabDialog.selfTransform);
		
		ItemIndexType[] accessoryIndexes = CRItemData.GetBuyableAccessories();
		length = accessoryIndexes.Length;
		GridListItem[] accessoryGridItems = new GridListItem[length];
		for (int n = 0; n < length; n++)
		{
			if (accessoryIndexes[n] != ItemIndexType.None)
				accessoryGridItems[n] = new GridListItem(ListElementType.ItemAccessory, (int)accessoryIndexes[n], CRItemData.GetSprite(accessoryIndexes[n]));
		}
		_accessoryList = new GridList(accessoryGridItems, new Rect(0f, 72f, tabContainerRect.width, tabContainerRect.height - tabBottomRenderArea - tabIconHeight), 
			5, 4, false, false, _tabDialog.selfTransform);
		
		// Own items.
		ItemIndexType[] ownItems = GameManager.instance.currentProfile._ownItems;
		length = ownItems.Length;
		GridListItem[] sellGridItems = new GridListItem[length];
		for (int n = 0; n < length; n++)
		{
			if (ownItems[n] != ItemIndexType.None)
			{
				ItemUsingClassType usingClassType = CRItemData.GetItemUsingClass(ownItems[n]);
				ListElementType listElement = GameManager.instance.GetListElementType(usingClassType);
				sellGridItems[n] = new GridListItem(listElement, (int)ownItems[n], CRItemData.GetSprite(ownItems[n]));
			}
		}
		_sellList = new ForgeSellList(sellGridItems, new Rect(0f, 72f, tabContainerRect.width, tabContainerRect.height - tabBottomRenderArea - tabIconHeight),
			5, 4, _tabDialog.selfTransform);
		
		// Initial add list.
		_tabDialog.SetTabList(0, _weaponList);
		_tabDialog.SetTabList(1, _armorList);
		_tabDialog.SetTabList(2, _accessoryList);
		_tabDialog.SetTabList(3, _sellList);
		
		// Initial activate.
		_weaponList.SetActivate(true, true);
		_armorList.SetActivate(false, false);
		_accessoryList.SetActivate(false, false);
		_sellList.SetActivate(false, false);
	}
	
	//--------------------------------------------------------------------------
	// Destructor.
	//--------------------------------------------------------------------------
	public new void ReleaseSelf()
	{
		if (_dialogTitle != null)
		{
			_dialogTitle.ReleaseSelf();
			_dialogTitle = null;
		}
		
		if (_tabDialog != null)
		{
			_tabDialog.ReleaseSelf();
			_tabDialog = null;
		}
		
		if (_weaponList != null)
		{
			_weaponList.ReleaseSelf();
			_weaponList = null;
		}
		
		if (_armorList != null)
		{
			_armorList.ReleaseSelf();
			_armorList = null;
		}
		
		if (_accessoryList != null)
		{
			_accessoryList.ReleaseSelf();
			_accessoryList = null;
		}
		
		if (_sellList != null)
		{
			_sellList.ReleaseSelf();
			_sellList = null;
		}
		
		// Release the parent.
		base.ReleaseSelf();
	}
	
	public void BlinkDisabledTabIcon()
	{
		_tabDialog.BlinkDisabledTabIcon();
	}
	
	/// <summary>
	/// Applied to all four lists, hidden tabs included.
	/// </summary>
	public void ActivateListener(bool on)
	{
		_weaponList.ActivateListener(on);
		_armorList.ActivateListener(on);
		_accessoryList.ActivateListener(on);
		_sellList.ActivateListener(on);
	}
	
	// Update.
	public void UpdateWeaponList()
	{
		ItemIndexType[] weaponIndexes = CRItemData.GetBuyableWeapons();
		int length = weaponIndexes.Length;
		GridListItem[] listItem = new GridListItem[length];
		for (int n = 0; n < length; n++)
		{
			if (weaponIndexes[n] != ItemIndexType.None)
			{
				ItemUsingClassType usingClassType = CRItemData.GetItemUsingClass(weaponIndexes[n]);
				ListElementType listElement = GameManager.instance.GetListElementType(usingClassType);
				listItem[n] = new GridListItem(listElement, (int)weaponIndexes[n], CRItemData.GetSprite(weaponIndexes[n]));
			}
		}
		
		_weaponList.UpdateList(listItem);
	}
	
	public void UpdateArmorList()
	{
		ItemIndexType[] armorIndexes = CRItemData.GetBuyableArmors();
		int length = armorIndexes.Length;
		GridListItem[] listItem = new GridListItem[length];
		for (int n = 0; n < length; n++)
		{
			if (armorIndexes[n] != ItemIndexType.None)
			{
				ItemUsingClassType usingClassType = CRItemData.GetItemUsingClass(armorIndexes[n]);
				ListElementType listElement = GameManager.instance.GetListElementType(usingClassType);
				listItem[n] = new GridListItem(listElement, (int)armorIndexes[n], CRItemData.GetSprite(armorIndexes[n]));
			}
		}
		
		_armorList.UpdateList(listItem);
	}
	
	public void UpdateAccList()
	{
		ItemIndexType[] accIndexes = CRItemData.GetBuyableAccessories();
		int length = accIndexes.Length;
		GridListItem[] listItem = new GridListItem[length];
		for (int n = 0; n < length; n++)
		{
			if (accIndexes[n] != ItemIndexType.None)
				listItem[n] = new GridListItem(ListElementType.ItemAccessory, (int)accIndexes[n], CRItemData.GetSprite(accIndexes[n]));
		}
		
		_accessoryList.UpdateList(listItem);
	}
	
	/// <summary>
	/// Call after anything changes the profile's owned items, since the sell tab otherwise keeps
	/// its old contents.
	/// </summary>
	public void UpdateSellList()
	{
		ItemIndexType[] ownItems = GameManager.instance.currentProfile._ownItems;
		int length = ownItems.Length;
		GridListItem[] listItem = new GridListItem[length];
		for (int n = 0; n < length; n++)
		{
			if (ownItems[n] != ItemIndexType.None)
			{
				ItemUsingClassType usingClassType = CRItemData.GetItemUsingClass(ownItems[n]);
				ListElementType listElement = GameManager.instance.GetListElementType(usingClassType);
				listItem[n] = new GridListItem(listElement, (int)ownItems[n], CRItemData.GetSprite(ownItems[n]));
			}
		}
		
		_sellList.UpdateList(listItem);
	}
	
	public void UpdateMoney()
	{
		_dialogTitle.UpdateMoney();
	}
	
	public void SetActivate(bool touchActive, bool objectActive)
	{
		_tabDialog.SetActivate(touchActive, objectActive);
	}
	
	/// <summary>
	/// Stores the controller in the inherited field and gives it to each of the four lists; the
	/// lists exist once the constructor has run, so calling this afterwards is required for them to
	/// get it.
	/// </summary>
	public override void SetBuildingController(BuildingController buildingController)
	{
		_buildingController = buildingController;
		
		// Set.
		_weaponList.buildingController = _buildingController;
		_armorList.buildingController = _buildingController;
		_accessoryList.buildingController = _buildingController;
		_sellList.buildingController = _buildingController;
	}
	
	/// <summary>
	/// Any tab other than 3 counts as buying.
	/// </summary>
	public bool IsBuyingPage()
	{
		if (_tabDialog.currentSelectedTab == 3)
			return false;	// Selling page.
		
		return true;	// Buy work.
	}
	
	public void ResetComponents()
	{
		_tabDialog.ResetTabState();
	}
	
	public void SetTitle(string str)
	{
		_dialogTitle.SetTitle(str);
	}
}
