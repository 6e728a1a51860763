/*
 * Runs the forge building's shop screen: an inventory dialog with buy and sell lists, a
 * description panel for the selected item, and a yes/no question popup followed by an OK result
 * popup. MakeComponents builds the four dialogs under the scene's Forge node, and ShowUI and
 * HideUI toggle them. Selecting an item fills the description from MakeParamData. A double tap or
 * the description button opens the question popup, and Yes in PopupButtonDo buys or sells through
 * ItemBuy or ItemSell, which change the shared save data and save the profile. Whether a trade is
 * a buy or a sell is read from the inventory dialog's current page each time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ForgeController : BuildingController
{
	/// <summary>
	/// Created in MakeComponents and released and nulled in ReleaseSelf; all four dialogs are
	/// parented to _parent.
	/// </summary>
	ForgeInvenDialog _forgeInvenDialog = null;
	ForgeDescDialog _forgeDescDialog = null;
	PopupDialog _askingPopupDialog = null;
	PopupDialog _resultPopupDialog = null;
	
	
	public ForgeController() {
	}
	
	/// <summary>
	/// Releases each dialog that exists and nulls its field, so a second call skips it, then hands
	/// over to the base class.
	/// </summary>
	public void ReleaseSelf()
	{
		if( _forgeInvenDialog != null ) {
			_forgeInvenDialog.ReleaseSelf();
			_forgeInvenDialog = null;
		}
		if( _forgeDescDialog != null ) {
			_forgeDescDialog.ReleaseSelf();
			_forgeDescDialog = null;
		}
		if( _askingPopupDialog != null ) {
			_askingPopupDialog.ReleaseSelf();
			_askingPopupDialog = null;
		}
		if( _resultPopupDialog != null ) {
			_resultPopupDialog.ReleaseSelf();
			_resultPopupDialog = null;
		}
		
		base.ReleaseSelf();
	}
	
	protected override void MakeComponents()
	{
		// Requires Camera.main to have a BG_Buildings child holding a Forge child with an Owner
		// sprite; a missing node makes the following calls fail with a null reference.
		_parent = Camera.main.transform.Find("BG_Buildings").Find("Forge");
		_ownerRenderer = _parent.Find("Owner").GetComponent<EasyMotion2D.SpriteRenderer>();
		_ownerRenderer.visible = true;
		
		
		// Dialog components
		float padding = 4.0f;
		float halfPadding = padding / 2.0f;
		
		float descW = 420.0f;
		float descH = 0.0f;
		
		// Worked layout: x = 4 + 420 + 2 = 426 and y = 4 + 0 + 2 = 6, width = screenWidth - 430,
		// height = screenHeight - 10, so the inventory fills the area right of the 420-wide
		// description column.
		Rect rect = new Rect(padding + descW + halfPadding, padding + descH + halfPadding, 
		                     _cameraUtil.screenWidth - descW - (padding * 2.0f + halfPadding), _cameraUtil.screenHeight - descH - (padding * 2.0f + halfPadding)  );
		
		// The inventory gets SetActivate(true, true), while the description and both popups get
		// (false, false) until an item or a question needs them.
		_forgeInvenDialog = new ForgeInvenDialog(DialogTitleType.LargeGoldNSefirah, rect, 4, this, _parent);
		_forgeInvenDialog.SetBuildingController(this);
		_forgeInvenDialog.UpdateMoney();
		_forgeInvenDialog.SetActivate(true, true);
		
		
		// Description dialog
		rect = new Rect(padding, padding, descW - padding * 2.0f, 320.0f);
		_forgeDescDialog = new ForgeDescDialog(rect, _parent);
		_forgeDescDialog.SetBuildingController(this);
		_forgeDescDialog.SetActivate(false, false);
		
		
		
		// Asking popup
		float width = 600.0f;
		float height = 400.0f;
		
		// Centres a 600 by 400 popup on the fixed half-screen point.
		rect = new Rect(_cameraUtil.fixedHalfScreenWidth - width * 0.5f, _cameraUtil.fixedHalfScreenHeight - height * 0.5f, width, height);
		
		_askingPopupDialog = new PopupDialog (rect, PopupDialogType.YesNo, _parent);
		_askingPopupDialog.SetBuildingController(this);
		_askingPopupDialog.SetActivate(false, false);
		
		// The result popup reuses the question's rect, so it appears where the question was.
		_resultPopupDialog = new PopupDialog (rect, PopupDialogType.OK, _parent);
		_resultPopupDialog.SetBuildingController(this);
		_resultPopupDialog.SetActivate(false, false);
		
		
		
		
		// Starts with an empty description panel, the same state PageScroll restores.
		this.ClearDescription();
	}
	
	/// <summary>
	/// Called by the base class to reopen the forge; money and all four lists are refreshed from
	/// the profile each time the screen opens, and the list listener is enabled last.
	/// </summary>
	protected override void ShowUI()
	{
		_forgeDescDialog.selfTransform.gameObject.SetActiveRecursively( false );
		_forgeInvenDialog.selfTransform.gameObject.SetActiveRecursively( true );
		_askingPopupDialog.selfTransform.gameObject.SetActiveRecursively(false);
		_resultPopupDialog.selfTransform.gameObject.SetActiveRecursively(false);
		
		_forgeInvenDialog.ResetComponents();
		_forgeInvenDialog.UpdateMoney();
		_forgeInvenDialog.UpdateWeaponList();
		_forgeInvenDialog.UpdateArmorList();
		_forgeInvenDialog.UpdateAccList();
		_forgeInvenDialog.UpdateSellList();
		
		if( _ownerRenderer != null ) _ownerRenderer.visible = true;
		
		_forgeInvenDialog.ActivateListener(true);
		
		_forgeInvenDialog.BlinkDisabledTabIcon();
	}
	
	/// <summary>
	/// Checks every field for null, unlike ShowUI, so it also runs before MakeComponents or after
	/// ReleaseSelf; the list listener is switched off with the inventory.
	/// </summary>
	public override void HideUI()
	{
		if( _forgeDescDialog != null ) {
			_forgeDescDialog.selfTransform.gameObject.SetActiveRecursively( false );
		}
		if(_askingPopupDialog != null) {
			_askingPopupDialog.selfTransform.gameObject.SetActiveRecursively(false);
		}
		if(_resultPopupDialog != null) {
			_resultPopupDialog.selfTransform.gameObject.SetActiveRecursively(false);
		}
		if( _forgeInvenDialog != null ) {
			_forgeInvenDialog.selfTransform.gameObject.SetActiveRecursively( false );
			_forgeInvenDialog.ActivateListener(false);
		}
		
		if( _ownerRenderer != null ) _ownerRenderer.visible = false;
	}
	
	
	/// <summary>
	/// Single tap: ReleaseElement drops the previous selection before the new highlight is shown.
	/// The stored index is cast to ItemIndexType for lookups, and listIndex is the bag position
	/// that ItemSell later removes.
	/// </summary>
	public override void SelectListElement ( CRListElement elementRendererSet, ListElementType type, int index, int listIndex ){
		ReleaseElement();
		
		_selectedElement = elementRendererSet;
		_selectedElement.mainSelectRenderer.visible = true;
		
		_currentViewingElement.type = type;
		_currentViewingElement.index = index;
		_currentViewingElement.listIndex = listIndex;
		
		_forgeDescDialog.SetText( MakeParamData() );
		
		// The drag lock is lifted at the end of every selection path so the list accepts input
		// again.
		_dragMutex = false;
	}
	
	
	/// <summary>
	/// On the buying page, a double tap repeats the affordability and bag-full checks of
	/// MakeParamData before opening the question popup; selling is always allowed. Unlike
	/// SelectListElement, it neither calls ReleaseElement nor refreshes the description text.
	/// </summary>
	public override void DoubleTabListElement( ListCallerType callerType, CRListElement elementRendererSet, ListElementType type, int elementIndex, int listIndex ) {
		_selectedElement = elementRendererSet;

		_currentViewingElement.type = type;
		_currentViewingElement.index = elementIndex;
		_currentViewingElement.listIndex = listIndex;

		ItemIndexType index = (ItemIndexType)_currentViewingElement.index;
		ItemData itemData = CRItemData.GetItemData(index);
		ItemMerchantData merchantData = itemData.merchantData;
		
		bool allowPurchase = false;
		
		if( _forgeInvenDialog.IsBuyingPage() == true ) {
			bool sefirahOnly = merchantData._sefirahOnly;
			int itemPrice = itemData.merchantData._price;
			
			// The price is compared with sefirahs or golds depending on _sefirahOnly; e.g. a price
			// of 300 against 299 golds refuses the purchase.
			if( sefirahOnly == true ) {
				int currentOwnSefirah = _gameManager.commonSaveData._ownSefirahs;
				if( currentOwnSefirah >= itemPrice ) {
					allowPurchase = true;
				}
			}
			else {
				int currentOwnGold = _gameManager.commonSaveData._ownGolds;
				if( currentOwnGold >= itemPrice ) {
					allowPurchase = true;
				}
			}
			
			// A full bag blocks buying even when the money suffices.
			if( _gameManager.currentProfile.IsBagFull() == true ) {
				allowPurchase = false;
			}
		}
		else {
			allowPurchase = true;
		}
		
		
		if( allowPurchase == true ) {
			StartCoroutine( DescriptionButtonDoCaller() );
		}
		else {
			// When refused, only the drag lock is lifted and nothing else changes.
			_dragMutex = false;
		}
	}
	
	
	/// <summary>
	/// Waits one fixed-update step before opening the popup, then hides the description dialog and
	/// lifts the drag lock.
	/// </summary>
	IEnumerator DescriptionButtonDoCaller()
	{
		yield return new WaitForFixedUpdate();
		
		this.DescriptionButtonDo();
		_forgeDescDialog.SetActivate( false, true );
		_dragMutex = false;
	}
	
	
	public override void PageScroll( ListElementType type, int index ){
		ClearDescription();
	}
	
	public override void ClearDescription()
	{
		_forgeDescDialog.SetText( null );
	}
	
	
	/// <summary>
	/// Opens the yes/no popup for the current item. It sets popupFloating, disables the inventory
	/// and description dialogs and clears _returnable; the OK branch of PopupButtonDo restores all
	/// of these.
	/// </summary>
	public override void DescriptionButtonDo() {
		_gameManager.popupFloating = true;
		
		SoundManager.instance.Play(EffectSoundId.Btn_01);
		_forgeInvenDialog.SetActivate(false, true);
		_forgeDescDialog.SetActivate(false, true);
		
		
		string popupTitle = string.Empty;
		string description = string.Empty;
		string itemName = string.Empty;
		string price = string.Empty;
		
		ItemIndexType index = (ItemIndexType)_currentViewingElement.index;
		ItemData itemData = CRItemData.GetItemData(index);
		ItemMerchantData merchantData = itemData.merchantData;
		
		CurrencyType currencyType;
		
		if( _forgeInvenDialog.IsBuyingPage() == true ) {
			popupTitle = TextManager.GetText("ForgeAskingPopupTitle_Buy");
			itemName = TextManager.GetText(index.ToString());
			description = TextManager.GetText("ForgeAskingPopupDescription_Buy_0");
			
			// N0 prints group separators and no decimals, e.g. 12500 shows as 12,500 under an
			// English culture.
			price = itemData.merchantData._price.ToString("N0");
			
			if( merchantData._sefirahOnly == true ) {
				currencyType = CurrencyType.Sefirah;
			}
			else {
				currencyType = CurrencyType.Gold;
			}
		}
		else {
			popupTitle = TextManager.GetText("ForgeAskingPopupTitle_Sell");
			itemName = TextManager.GetText(index.ToString());
			description = TextManager.GetText("ForgeAskingPopupDescription_Sell_0");
			
			// A negative sellPrice means no fixed sell price, so the price is derived from _price:
			// multiplied by 250 for sefirah-only items, then by SELL_PRICE_RATIO. E.g. a
			// sefirah-only _price of 4 becomes 1000 before the ratio is applied.
			if( 0 > merchantData.sellPrice ) {
				var priceInt = merchantData._price;
				if( merchantData._sefirahOnly == true ) priceInt *= 250;
				price = ( priceInt * ItemMerchantData.SELL_PRICE_RATIO ).ToString("N0");
			}
			else {
				price = merchantData.sellPrice.ToString("N0");
			}
			
			// Sales always pay out gold, whatever currency the item was bought with.
			currencyType = CurrencyType.Gold;
		}
		
		string yesString = TextManager.GetText("ButtonText_Yes");
		string noString = TextManager.GetText("ButtonText_No");
		
		PopupDialogParamData paramData = new PopupDialogParamData(popupTitle, description, itemName, price, yesString, noString, currencyType);
		
		_askingPopupDialog.SetActivate(true, true);
		_askingPopupDialog.SetText( paramData );
		
		// Keeps the screen from being left while the question is open.
		_returnable = false;
	}
	
	
	/// <summary>
	/// Ok comes from the result popup and ends the trade. Yes or No come from the question popup;
	/// Yes performs the trade first, and both replace the question with a result popup.
	/// </summary>
	public override void PopupButtonDo (PopupButtonType type)
	{
		if(type == PopupButtonType.Ok) {
			// Only the sell list and money are refreshed after a trade; the highlight is turned
			// off and the description dialog stays inactive.
			_forgeInvenDialog.UpdateSellList();
			
			_forgeInvenDialog.UpdateMoney();
			_resultPopupDialog.SetActivate(false, false);
			_selectedElement.mainSelectRenderer.visible = false;
			
			_forgeInvenDialog.SetActivate(true, true);
			_forgeDescDialog.SetActivate(false, false);
			_returnable = true;
			_gameManager.popupFloating = false;
		}
		else {
			_gameManager.popupFloating = true;
			
			string resultTitle = string.Empty;
			string resultDesc = string.Empty;
			
			if(type == PopupButtonType.Yes) {
				// The trade runs before the page check for the result text, and both read the same
				// IsBuyingPage, so the message matches the trade done.
				this.ItemPurchaseDo();
				
				if( _forgeInvenDialog.IsBuyingPage() == true ) {
					resultTitle = TextManager.GetText("ForgeResultPopupTitle_Buy");
					resultDesc = TextManager.GetText("ForgeResultPopupDescription_Buy_0");
				}
				else {
					resultTitle = TextManager.GetText("ForgeResultPopupTitle_Sell");
					resultDesc = TextManager.GetText("ForgeResultPopupDescription_Sell_0");
				}
			}
			else {
				if( _forgeInvenDialog.IsBuyingPage() == true ) {
					resultTitle = TextManager.GetText("ForgeResultPopupTitle_BuyCancel");
					resultDesc = TextManager.GetText("ForgeResultPopupDescription_BuyCancel_0");
				}
				else {
					resultTitle = TextManager.GetText("ForgeResultPopupTitle_SellCancel");
					resultDesc = TextManager.GetText("ForgeResultPopupDescription_SellCancel_0");
				}
			}
			
			_askingPopupDialog.SetActivate(false, false);
			
			string okString = TextManager.GetText("ButtonText_Ok");
			
			// The result popup carries only an OK button, with no item name, no price and
			// CurrencyType.None.
			PopupDialogParamData paramData = new PopupDialogParamData(resultTitle, resultDesc, string.Empty, string.Empty, okString, string.Empty, CurrencyType.None);
			_resultPopupDialog.SetText(paramData);
			_resultPopupDialog.SetActivate(true, true);
		}
	}
	
	
	
	/// <summary>
	/// Dispatches on the inventory page, the same test DescriptionButtonDo used to word the
	/// question.
	/// </summary>
	void ItemPurchaseDo()
	{
		if( _forgeInvenDialog.IsBuyingPage() == true ) {
			this.ItemBuy();
		}
		else {
			this.ItemSell();
		}
	}
	
	/// <summary>
	/// Adds the item to the profile, then deducts the price when the matching balance covers it.
	/// Gold purchases also add the price to _goldUsingCount, count one merchant deal and run the
	/// gold-use and deal-count achievement checks; sefirah purchases update none of these. The
	/// profile is saved in both cases.
	/// </summary>
	void ItemBuy()
	{
		_gameManager.currentProfile.AddItem( (ItemIndexType)_currentViewingElement.index );
		
		ItemIndexType index = (ItemIndexType)_currentViewingElement.index;
		ItemData itemData = CRItemData.GetItemData(index);
		ItemMerchantData merchantData = itemData.merchantData;
		
		if( merchantData._sefirahOnly == true ) {
			int itemPrice = itemData.merchantData._price;
			
			if( _gameManager.commonSaveData._ownSefirahs >= itemPrice ) {
				SoundManager.instance.Play(EffectSoundId.Gold);
				_gameManager.commonSaveData._ownSefirahs -= itemPrice;
			}
		}
		else {
			int itemPrice = itemData.merchantData._price;
			
			if( _gameManager.commonSaveData._ownGolds >= itemPrice ) {
				SoundManager.instance.Play(EffectSoundId.Gold);
				_gameManager.commonSaveData._ownGolds -= itemPrice;
				
				_gameManager.commonSaveData._goldUsingCount += itemPrice;
				_gameManager.commonSaveData._merchantDealCount++;
				AchievementManager.instance.CheckGoldUse();
				AchievementManager.instance.CheckShopDealCount();
			}
		}
		
		_gameManager.SaveProfile();
	}
	
	/// <summary>
	/// Removes the bag entry at listIndex, then credits gold using the same price rule the sell
	/// popup shows. It counts a merchant deal, runs the gold-acquisition and deal-count checks, and
	/// saves the profile.
	/// </summary>
	void ItemSell()
	{
		_gameManager.currentProfile.RemoveItem( _currentViewingElement.listIndex, true );
		
		ItemIndexType index = (ItemIndexType)_currentViewingElement.index;
		ItemData itemData = CRItemData.GetItemData(index);
		ItemMerchantData merchantData = itemData.merchantData;
		
		int sellPrice = merchantData.sellPrice;	// 직접 정해진 가격이 있다면 그걸 우선으로...
		if( 0 > sellPrice ) {
			sellPrice = merchantData._price;
			if( merchantData._sefirahOnly == true ) {
				sellPrice *= 250;
			}
			
			// The cast drops the fractional part of the ratio product.
			sellPrice = (int)(sellPrice * ItemMerchantData.SELL_PRICE_RATIO);
		}
		
		SoundManager.instance.Play(EffectSoundId.Gold);
		_gameManager.commonSaveData._ownGolds += sellPrice;
		
		_gameManager.commonSaveData._merchantDealCount++;
		AchievementManager.instance.CheckGoldAcquisition();
		AchievementManager.instance.CheckShopDealCount();
		
		_gameManager.SaveProfile();
	}
	
	
	
	
	
	/// <summary>
	/// Builds the description panel data for the current item and, as a side effect, sets the
	/// description dialog's active state. It returns null when there is no element or no item data,
	/// which SetText receives just as it does from ClearDescription.
	/// </summary>
	ForgeDescParamData MakeParamData()
	{
		if(_currentViewingElement == null)	return null;

		ItemIndexType index = (ItemIndexType)_currentViewingElement.index;
		ItemData itemData = CRItemData.GetItemData(index);
		if(itemData == null)	return null;

		List<PassiveAbility> passiveAbilityList = itemData.passiveAbilityList;
		
		int attackValue = 0;
		int defenseValue = 0;
		
		List<string> descriptionList = new List<string>();
		
		// When descriptionKeys exist they supply every description line, and ability descriptions
		// and descriptionForDuplication are left out.
		bool useCustomDesc = false;
		if( itemData.descriptionKeys != null ) {
			useCustomDesc = true;
			int descCount = itemData.descriptionKeys.Length; 
			for( int i=0; i<descCount; ++i ) {
				descriptionList.Add( TextManager.GetText(itemData.descriptionKeys[i]) );
			}
		}
		
		int passiveAbilityCount = passiveAbilityList.Count;
		for(int i=0; i<passiveAbilityCount; ++i) {
			PassiveAbilityType abilityType = passiveAbilityList[i].abilityType;
			
			// Status abilities set attack or defense, truncated to int; if several target the same
			// stat, the last one wins. Other abilities add their description only when there are
			// no custom keys.
			switch(abilityType) {
			case PassiveAbilityType.Status:
				if(passiveAbilityList[i].statusType == StatusType.Attack) {
					attackValue = (int)passiveAbilityList[i].applicationValue;
				}
				else if(passiveAbilityList[i].statusType == StatusType.Defense) {
					defenseValue = (int)passiveAbilityList[i].applicationValue;
				}

				break;
			default:
				if( useCustomDesc == false ) {
					descriptionList.Add( passiveAbilityList[i].description );
				}
				break;
				
			}
		}
		
		if( useCustomDesc == false ) {
			string descForDuplication = itemData.descriptionForDuplication;
			if( descForDuplication != null ) {
				descriptionList.Add( descForDuplication );
			}
		}
		
		string itemUsingClass = null;
		// When allowableClasses is set, only its first entry is shown.
		if( itemData.allowableClasses == null ) {
			itemUsingClass = itemData.usingClass.ToString();
		}
		else {
			itemUsingClass = itemData.allowableClasses[0].ToString();
		}
		string itemName = index.ToString();
		string usingClass = itemUsingClass;
		string[] description = descriptionList.ToArray();
		
		ItemMerchantData merchantData = itemData.merchantData;
		
		string buttonString = string.Empty;
		bool showDescriptionImmediately = true;
		bool showInventoryFull = false;
		bool sefirahOnly = merchantData._sefirahOnly;
		int itemPrice;
		
		// 1. 돈따라 가능불가능
		if( _forgeInvenDialog.IsBuyingPage() == true ) {
			itemPrice = itemData.merchantData._price;
			
			if( sefirahOnly == true ) {
				int currentOwnSefirah = _gameManager.commonSaveData._ownSefirahs;
				if( itemPrice > currentOwnSefirah ) {
					buttonString = TextManager.GetText("ForgeDescButton_NotEnoughSefirah");
					showDescriptionImmediately = false;
					_forgeDescDialog.SetActivate(false, true);
				}
				else {
					buttonString = TextManager.GetText("ForgeDescButton_Buy");
					_forgeDescDialog.SetActivate(true, true);
				}
			}
			else {
				int currentOwnGold = _gameManager.commonSaveData._ownGolds;
				if( itemPrice > currentOwnGold ) {
					buttonString = TextManager.GetText("ForgeDescButton_NotEnoughGold");
					showDescriptionImmediately = false;
					_forgeDescDialog.SetActivate(false, true);
				}
				else {
					buttonString = TextManager.GetText("ForgeDescButton_Buy");
					_forgeDescDialog.SetActivate(true, true);
				}
			}
			
			if( _gameManager.currentProfile.IsBagFull() == true ) {
				showInventoryFull = true;
				buttonString = TextManager.GetText("InventoryHasFull");
				
				_forgeDescDialog.SetActivate(false, true);
			}
		}
		else {
			// Selling: the price follows ItemSell's rule. When it is derived from a sefirah-only
			// _price, sefirahOnly is cleared so the panel shows the converted amount as gold.
			buttonString = TextManager.GetText("ForgeDescButton_Sell");
			
			itemPrice = itemData.merchantData.sellPrice;	// 직접 정해진 가격이 있다면 그걸 우선으로...
			if( 0 > itemPrice ) {
				itemPrice = itemData.merchantData._price;
				if( merchantData._sefirahOnly == true ) {
					itemPrice *= 250;
					sefirahOnly = false;
				}
				itemPrice = (int)(itemPrice * ItemMerchantData.SELL_PRICE_RATIO);
			}

			_forgeDescDialog.SetActivate(true, true);
		}
		
		
		ForgeDescParamData paramData = new ForgeDescParamData(itemName, usingClass, itemPrice
		, attackValue, defenseValue, description, buttonString, showDescriptionImmediately, sefirahOnly, showInventoryFull);
		
		return paramData;
	}
}
