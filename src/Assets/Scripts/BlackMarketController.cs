/*
 * Runs the black market building screen: it builds a list dialog, a description dialog, a yes/no
 * popup, an OK popup and a random item opening dialog under the scene's BlackMarket transform, and
 * subscribes to in-app purchase callbacks. Selecting a list entry stores the viewed element, whose
 * index is cast to CashItemType, and MakeParamData turns that item into name, description, price
 * and button text. The description button opens the yes/no popup. On Yes, a SefirahBox item goes
 * to the store, whose callbacks later credit Sefirahs and show a result; any other item spends 200
 * Sefirahs and opens a random box. _returnable and _gameManager.popupFloating record whether the
 * main dialogs may be touched, and the OK button restores both.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BlackMarketController : BuildingController
{
	/// <summary>
	/// Right-hand list of market items; it supplies the current selection and shows the player's
	/// money.
	/// </summary>
	private BlackMarketListDialog _blackMarketListDialog;
	private BlackMarketDescDialog _blackMarketDescDialog;
	
	private PopupDialog _askingPopupDialog;
	private PopupDialog _resultPopupDialog;
	
	private RandomItemOpenDialog _randomItemOpenDialog;
	
	/// <summary>
	/// Starts true so the screen counts as focused until the first focus event; CheckTouchable
	/// reads it after its delay.
	/// </summary>
	private bool _isFocused = true;
	
	/// <summary>
	/// Subscribes the three purchase handlers; OnDisable removes the same three, so enabling again
	/// does not add duplicates. When the listener is null, no handler is attached and purchase
	/// results never reach this controller.
	/// </summary>
	void OnEnable()
	{
		IAPListener iapListener = IAPAdaptor.instance.listener;
		
		if(null != iapListener)
		{
			iapListener.onPurchase += OnPurchase;
			iapListener.onFailToPurchase += OnFailToPurchase;
			iapListener.onCancelToPurchase += OnCancelToPurchase;
		}
	}
	
	void OnDisable()
	{
		IAPListener iapListener = IAPAdaptor.instance.listener;
		
		if(null != iapListener)
		{
			iapListener.onPurchase -= OnPurchase;
			iapListener.onFailToPurchase -= OnFailToPurchase;
			iapListener.onCancelToPurchase -= OnCancelToPurchase;
		}
	}
	
	/// <summary>
	/// Acts only while this building is the current one. Losing focus deactivates both main dialogs
	/// and clears _returnable; regaining focus defers their return to CheckTouchable.
	/// </summary>
	void OnApplicationFocus(bool isFocus)
	{
		_isFocused = isFocus;
		
		if(_townSceneController.currentBuilding == BuildingType.BlackMarket)
		{
			if(isFocus)
			{
				StartCoroutine("CheckTouchable");
			}
			else
			{
				_blackMarketListDialog.SetActivate(false, true);
				_blackMarketDescDialog.SetActivate(false, true);
				_returnable = false;
			}
		}
	}
	
	/// <summary>
	/// After 1.5 seconds, dialogs come back only if the player is still at the black market, the
	/// app is focused, no popup is floating and they are not already active. A popup opened during
	/// the wait therefore keeps control.
	/// </summary>
	IEnumerator CheckTouchable()
	{
		yield return new WaitForSeconds(1.5f);
		
		if(_townSceneController.currentBuilding == BuildingType.BlackMarket && _isFocused && !_gameManager.popupFloating && !_returnable)
		{
			_blackMarketListDialog.SetActivate(true, true);
			_blackMarketDescDialog.SetActivate(true, true);
			
			_returnable = true;
		}
	}
	
	/// <summary>
	/// Each dialog is released once and its field set to null, so a second call skips it; the base
	/// release runs last.
	/// </summary>
	public void ReleaseSelf()
	{
		if (_blackMarketListDialog != null)
		{
			_blackMarketListDialog.ReleaseSelf();
			_blackMarketListDialog = null;
		}
		
		if (_blackMarketDescDialog != null)
		{
			_blackMarketDescDialog.ReleaseSelf();
			_blackMarketDescDialog = null;
		}
		
		if (_askingPopupDialog != null)
		{
			_askingPopupDialog.ReleaseSelf();
			_askingPopupDialog = null;
		}
		
		if (_resultPopupDialog != null)
		{
			_resultPopupDialog.ReleaseSelf();
			_resultPopupDialog = null;
		}
		
		if (_randomItemOpenDialog != null)
		{
			_randomItemOpenDialog.ReleaseSelf();
			_randomItemOpenDialog = null;
		}
		
		base.ReleaseSelf();
	}
	
	public override void UpdateMoney()
	{
		_blackMarketListDialog.UpdateMoney();
	}
	
	/// <summary>
	/// Layout uses a 420-unit left column and a 4-unit margin. On a 1280x720 screen the list rect
	/// is (420, 4, 852, 712) and the description rect is (4, 4, 412, 320).
	/// </summary>
	protected override void MakeComponents()
	{
		Transform trsCameraTransform = Camera.main.transform;
		
		_parent = trsCameraTransform.Find("BG_Buildings").Find("BlackMarket");
		_ownerRenderer = _parent.Find("Owner").GetComponent<EasyMotion2D.SpriteRenderer>();
		_ownerRenderer.visible = true;
		
		// The purchase adaptor is initialised here, before any dialog that can start a purchase is
		// created.
		IAPAdaptor.instance.Init();
		
		float listDialogMargin = 4.0f;
		float blackMarketDialogWidth = 420.0f;
		
		Rect listDialogRect = new Rect(blackMarketDialogWidth,
										listDialogMargin,
										_cameraUtil.screenWidth - (blackMarketDialogWidth + listDialogMargin * 2.0f),
										_cameraUtil.screenHeight - listDialogMargin * 2.0f);
		_blackMarketListDialog = new BlackMarketListDialog(DialogTitleType.LargeGoldNSefirah, listDialogRect, 2, _parent);
		_blackMarketListDialog.SetBuildingController(this);
		_blackMarketListDialog.UpdateMoney();
		_blackMarketListDialog.SetActivate(true, true);
		
		Rect descDialogRect = new Rect(listDialogMargin, listDialogMargin, blackMarketDialogWidth - listDialogMargin * 2.0f, 320.0f);
		_blackMarketDescDialog = new BlackMarketDescDialog(descDialogRect, _parent);
		_blackMarketDescDialog.SetBuildingController(this);
		_blackMarketDescDialog.SetActivate(true, false);
		
		float popupWidth = 600.0f;
		float popupHeight = 400.0f;
		
		// Centres a 600x400 popup. With a fixed half width of 640 and half height of 360, it sits
		// at x 340 and y 160. All three popups share this rect.
		Rect popupRect = new Rect(_cameraUtil.fixedHalfScreenWidth - popupWidth * 0.5f, _cameraUtil.fixedHalfScreenHeight - popupHeight * 0.5f, popupWidth, popupHeight);
		
		_askingPopupDialog = new PopupDialog(popupRect, PopupDialogType.YesNo, _parent);
		_askingPopupDialog.SetBuildingController(this);
		_askingPopupDialog.SetActivate(false, false);
		
		_resultPopupDialog = new PopupDialog(popupRect, PopupDialogType.OK, _parent);
		_resultPopupDialog.SetBuildingController(this);
		_resultPopupDialog.SetActivate(false, false);
		
		_randomItemOpenDialog = new RandomItemOpenDialog(this, popupRect, _parent);
		_randomItemOpenDialog.SetActivate(false, false);
		
		// Seeds the description panel from the list's current selection; MakeParamData returns
		// null when there is none.
		_currentViewingElement = _blackMarketListDialog.GetCurrentDescData();
		BlackMarketDescParamData descParamData = MakeParamData();
		_blackMarketDescDialog.SetText(descParamData);
	}
	
	/// <summary>
	/// Shows the list, hides every popup, and refreshes money and the Sefirah list. The description
	/// dialog is turned on only when a selection exists, but SetText runs in either case, with null
	/// when nothing is selected.
	/// </summary>
	protected override void ShowUI()
	{
		_blackMarketListDialog.selfTransform.gameObject.SetActiveRecursively(true);
		
		_askingPopupDialog.selfTransform.gameObject.SetActiveRecursively(false);
		
		_resultPopupDialog.selfTransform.gameObject.SetActiveRecursively(false);
		
		_randomItemOpenDialog.selfTransform.gameObject.SetActiveRecursively(false);
		
		_blackMarketListDialog.UpdateMoney();
		
		if (_ownerRenderer != null)
		{
			_ownerRenderer.visible = true;
		}
		
		_blackMarketListDialog.SefirahListUpdate();
		_blackMarketListDialog.ActivateListener(true);
		
		_currentViewingElement = _blackMarketListDialog.GetCurrentDescData();
		
		if (_currentViewingElement != null)
		{
			_blackMarketDescDialog.selfTransform.gameObject.SetActiveRecursively(true);
		}
		_blackMarketDescDialog.SetText(MakeParamData());
	}
	
	public override void HideUI()
	{
		if (_blackMarketDescDialog != null)
		{
			_blackMarketDescDialog.selfTransform.gameObject.SetActiveRecursively(false);
		}
		
		if (_blackMarketListDialog != null)
		{
			_blackMarketListDialog.selfTransform.gameObject.SetActiveRecursively(false);
			_blackMarketListDialog.ActivateListener(false);
		}
		
		if(_askingPopupDialog != null)
		{
			_askingPopupDialog.selfTransform.gameObject.SetActiveRecursively(false);
		}
		
		if(_resultPopupDialog != null)
		{
			_resultPopupDialog.selfTransform.gameObject.SetActiveRecursively(false);
		}
		
		if(_randomItemOpenDialog != null)
		{
			_randomItemOpenDialog.selfTransform.gameObject.SetActiveRecursively(false);
		}
		
		if (_ownerRenderer != null)
		{
			_ownerRenderer.visible = false;
		}
	}
	
	/// <summary>
	/// A non-negative index retargets the viewed element, fetching the list's current data first if
	/// none is held, and refreshes the description. A negative index clears the selection and the
	/// text.
	/// </summary>
	public override void PageScroll(ListElementType type, int index)
	{
		if (index >= 0)
		{
			if (_currentViewingElement == null)
			{
				_currentViewingElement = _blackMarketListDialog.GetCurrentDescData();
			}
			_currentViewingElement.type = type;
			_currentViewingElement.index = index;
			
			_blackMarketDescDialog.SetText(MakeParamData());
		}
		else
		{
			_currentViewingElement = null;
			
			_blackMarketDescDialog.SetText(null);
		}
	}
	
	public override void ClearDescription()
	{
		_blackMarketDescDialog.SetText(null);
	}
	
	/// <summary>
	/// Reads _currentViewingElement without a null check, so it expects a selection to exist. It
	/// hides both main dialogs and marks a popup as floating before asking for confirmation.
	/// </summary>
	public override void DescriptionButtonDo()
	{
		_gameManager.popupFloating = true;
		
		SoundManager.instance.Play(EffectSoundId.Btn_01);
		
		_blackMarketListDialog.SetActivate(false, true);
		_blackMarketDescDialog.SetActivate(false, true);
		
		string title;
		string upperText = string.Empty;
		string bottomText = string.Empty;
		string yesText = TextManager.GetText("ButtonText_Yes");
		string noText = TextManager.GetText("ButtonText_No");
		
		CashItemType cashItemType = (CashItemType)_currentViewingElement.index;
		
		if( CRCashItemData.GetCategoryOfCashItem(cashItemType) == CashItemCategory.RandomBox )
		{
			title = TextManager.GetText("BlackMarketAskingPopupTitle_Buy_Box");
			upperText = TextManager.GetText("BlackMarketAskingPopupDescription_Buy_Box");
		}
		else
		{
			title = TextManager.GetText("BlackMarketAskingPopupTitle_Buy_Sefirah");
			bottomText = TextManager.GetText("BlackMarketAskingPopupDescription_Buy_Sefirah_1");
			
			// The localized body takes the price as {0} and the amount as {1}. The amount is
			// formatted with N0, so 1500 shows as 1,500 in a culture that groups with commas.
			string body = TextManager.GetText("BlackMarketAskingPopupDescription_Buy_Sefirah_0");
			string amount = CRCashItemData.GetAmountOfCashItem(cashItemType).ToString("N0");
			string price = CRCashItemData.GetPriceText(cashItemType);
			
			upperText = string.Format(body, price, amount);
		}
		
		PopupDialogParamData popupDialogParamData = new PopupDialogParamData(title, upperText, bottomText, string.Empty, yesText, noText, CurrencyType.None);
		
		_askingPopupDialog.SetActivate(true, true);
		_askingPopupDialog.SetText(popupDialogParamData);
		
		_returnable = false;
	}
	
	/// <summary>
	/// The Ok button comes from the result popup and the random item dialog. It reactivates the
	/// main dialogs, refreshes money and description text, and clears popupFloating. Yes and No
	/// come from the asking popup, which closes first.
	/// </summary>
	public override void PopupButtonDo(PopupButtonType type)
	{
		if(type == PopupButtonType.Ok)
		{
			_blackMarketListDialog.SetActivate(true, true);
			_blackMarketListDialog.UpdateMoney();
			_blackMarketDescDialog.SetActivate(true, true);
			_blackMarketDescDialog.SetText(MakeParamData());
			
			_resultPopupDialog.SetActivate(false, false);
			
			_randomItemOpenDialog.SetActivate(false, false);
			
			_returnable = true;
			
			_gameManager.popupFloating = false;
		}
		else
		{
			_gameManager.popupFloating = true;
			
			_askingPopupDialog.SetActivate(false, false);
			
			if(type == PopupButtonType.Yes)
			{
				CashItemType cashItemType = (CashItemType)_currentViewingElement.index;
				int sefirahAmount = CRCashItemData.GetAmountOfCashItem(cashItemType);
				
				// A store purchase returns its outcome through the listener handlers.
				// popupFloating is cleared and CheckTouchable restarted, so the main dialogs
				// return after 1.5 seconds unless a result popup has opened by then.
				if( CRCashItemData.GetCategoryOfCashItem(cashItemType) == CashItemCategory.SefirahBox )
				{
					IAPAdaptor.instance.PurchaseProduct(cashItemType);
					_gameManager.popupFloating = false;
					StartCoroutine("CheckTouchable");
				}
				else
				{
					int sefirahPoint = _gameManager.commonSaveData._ownSefirahs;
					// This cost matches the "200" price that MakeParamData shows for random boxes.
					// The Sefirahs are deducted here, before BuyRandomBox opens the box.
					int sefirahCost = 200;
					
					if(sefirahPoint >= sefirahCost)
					{
						_gameManager.commonSaveData._ownSefirahs -= sefirahCost;
						SoundManager.instance.Play(EffectSoundId.Gold);
						BuyRandomBox(sefirahAmount);
					}
				}
			}
			else
			{
				//result
				string title = TextManager.GetText("BlackMarketResultPopupTitle_BuyCancel");
				// Cancelling at the yes/no prompt shows the same cancel texts as a store
				// cancellation; its OK returns through the Ok branch above.
				string upperText = TextManager.GetText("BlackMarketResultPopupDescription_BuyCancel");
				string okText = TextManager.GetText("ButtonText_Ok");
				PopupDialogParamData popupDialogParamData = new PopupDialogParamData(title, upperText, string.Empty, string.Empty, okText, string.Empty, CurrencyType.Dollar);
					
				_resultPopupDialog.SetText(popupDialogParamData);
				_resultPopupDialog.SetActivate(true, true);
			}
		}
	}
	
	/// <summary>
	/// Credits the amount from the cash item data of the element being viewed now, so the selection
	/// must still be the purchased item. It then logs the purchase with the item name and the last
	/// cleared stage.
	/// </summary>
	void IAPSuccess()
	{
		CRLog.Log("IAPSuccess");
		
		CashItemType cashItemType = (CashItemType)_currentViewingElement.index;
		
		BuySefirah(CRCashItemData.GetDataOfCashItem(cashItemType)._amount);
		
		_flurryParam.Clear();
		_flurryParam.Add("ItemName", cashItemType.ToString());
		_flurryParam.Add("LastClearStage", "StageId " + _gameManager.currentProfile._progressStageLevel.ToString());
		
		CRFlurryManager.instance.LogEvent("BuyMarketItem", _flurryParam, false);
	}
	
	/// <summary>
	/// Deactivates the main dialogs and shows a failure result. The popup's OK goes through
	/// PopupButtonDo, which restores them.
	/// </summary>
	void IAPFail()
	{
		CRLog.Log("IAPFail");
		
		_blackMarketListDialog.SetActivate(false, true);
		_blackMarketDescDialog.SetActivate(false, true);
		_returnable = false;
		
		_gameManager.popupFloating = true;
		
		//result
		string title = TextManager.GetText("BlackMarketResultPopupTitle_BuyFail");
		string upperText = TextManager.GetText("BlackMarketResultPopupDescription_BuyFail");
		string okText = TextManager.GetText("ButtonText_Ok");
		PopupDialogParamData popupDialogParamData = new PopupDialogParamData(title, upperText, string.Empty, string.Empty, okText, string.Empty, CurrencyType.Dollar);
			
		_resultPopupDialog.SetText(popupDialogParamData);
		_resultPopupDialog.SetActivate(true, true);
	}
	
	/// <summary>
	/// Matches IAPFail except that it shows the cancel texts.
	/// </summary>
	void IAPCancel()
	{
		CRLog.Log("IAPCancel");
		
		_blackMarketListDialog.SetActivate(false, true);
		_blackMarketDescDialog.SetActivate(false, true);
		_returnable = false;
		
		_gameManager.popupFloating = true;
		
		//result
		string title = TextManager.GetText("BlackMarketResultPopupTitle_BuyCancel");
		string upperText = TextManager.GetText("BlackMarketResultPopupDescription_BuyCancel");
		string okText = TextManager.GetText("ButtonText_Ok");
		PopupDialogParamData popupDialogParamData = new PopupDialogParamData(title, upperText, string.Empty, string.Empty, okText, string.Empty, CurrencyType.Dollar);
			
		_resultPopupDialog.SetText(popupDialogParamData);
		_resultPopupDialog.SetActivate(true, true);
	}
	
	/// <summary>
	/// Adds the Sefirahs, saves the local profile, then saves game progress through the Game Center
	/// adaptor before showing the success result.
	/// </summary>
	void BuySefirah(int amount)
	{
		_blackMarketListDialog.SetActivate(false, true);
		_blackMarketDescDialog.SetActivate(false, true);
		_returnable = false;
		
		_gameManager.popupFloating = true;
		
		SoundManager.instance.Play(EffectSoundId.Gold);
		
		GameManager.instance.commonSaveData._ownSefirahs += amount;
		GameManager.instance.SaveProfile();
		GameCenterAdaptor.instance.SaveGameProgress(null);
		
		//result
		string title = TextManager.GetText("BlackMarketResultPopupTitle_Buy");
		string upperText = TextManager.GetText("BlackMarketResultPopupDescription_Buy");
		string okText = TextManager.GetText("ButtonText_Ok");
		PopupDialogParamData popupDialogParamData = new PopupDialogParamData(title, upperText, string.Empty, string.Empty, okText, string.Empty, CurrencyType.Dollar);
			
		_resultPopupDialog.SetText(popupDialogParamData);
		_resultPopupDialog.SetActivate(true, true);
	}
	
	/// <summary>
	/// The caller has already deducted the cost. This opens the random item dialog, generates the
	/// item, saves progress and logs the fixed item name RandomUniqueBox.
	/// </summary>
	void BuyRandomBox(int amount)
	{
		_randomItemOpenDialog.SetActivate(true, true);
		_randomItemOpenDialog.GenerateItem();
		
		GameCenterAdaptor.instance.SaveGameProgress(null);
		
		_flurryParam.Clear();
		_flurryParam.Add("ItemName", CashItemType.RandomUniqueBox.ToString());
		_flurryParam.Add("LastClearStage", "StageId " + _gameManager.currentProfile._progressStageLevel.ToString());
		
		CRFlurryManager.instance.LogEvent("BuyMarketItem", _flurryParam, false);
	}
	
	/// <summary>
	/// Besides building the description data, it turns the description dialog on or off, so calling
	/// it has a visible side effect.
	/// </summary>
	BlackMarketDescParamData MakeParamData()
	{
		if(null == _currentViewingElement)
		{
			return null;
		}
		
		CashItemType cashItemType = (CashItemType)_currentViewingElement.index;
		
		string name = TextManager.GetText(cashItemType.ToString());
		// The description text key is the item key with "_DS" appended.
		string desc = TextManager.GetText(cashItemType.ToString() + "_DS");
		
		string priceString;
		string buttonString;
		CurrencyType currencyType;
		bool isValidPrice = true;
		
		if( CRCashItemData.GetCategoryOfCashItem(cashItemType) == CashItemCategory.RandomBox )
		{
			currencyType = CurrencyType.Sefirah;
			
			priceString = 200.ToString();
			
			// The funds check runs before the bag check. A player with 150 Sefirahs and a full bag
			// sees the not-enough-Sefirah text.
			if(_gameManager.commonSaveData._ownSefirahs < 200)
			{
				isValidPrice = false;
				buttonString = TextManager.GetText("ForgeDescButton_NotEnoughSefirah");
				_blackMarketDescDialog.SetActivate(false, true);
			}
			else if (_gameManager.currentProfile.IsBagFull())
			{
				isValidPrice = false;
				buttonString = TextManager.GetText("InventoryHasFull");
				_blackMarketDescDialog.SetActivate(false, true);
			}
			else
			{
				buttonString = TextManager.GetText("BlackMarketDescButton_Buy");
				_blackMarketDescDialog.SetActivate(true, true);
			}
		}
		else
		{
			// Non-box items are priced in dollars from the item data and are always marked as a
			// valid price.
			currencyType = CurrencyType.Dollar;
			priceString = CRCashItemData.GetPriceOfCashItem(cashItemType).ToString();
			buttonString = TextManager.GetText("BlackMarketDescButton_Buy");
			_blackMarketDescDialog.SetActivate(true, true);
		}
		
		BlackMarketDescParamData data = new BlackMarketDescParamData(cashItemType, name, buttonString, desc, currencyType, priceString, isValidPrice);
	
		return data;
	}
	
	/// <summary>
	/// The purchase listener calls these public handlers; each logs the event and passes it to its
	/// matching IAP method.
	/// </summary>
	public void OnPurchase()
	{
		CRLog.Log("OnPurchaseSuccess");
		IAPSuccess();
	}
	
	public void OnFailToPurchase()
	{
		CRLog.Log("OnPurchaseFail");
		IAPFail();
	}
	
	public void OnCancelToPurchase()
	{
		CRLog.Log("OnPurchaseCancel");
		IAPCancel();
	}
}
