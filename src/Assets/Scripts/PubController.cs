/*
 * Runs the pub building screen, where the player browses mercenaries and hires them for gold or
 * sefirah. MakeComponents builds four dialogs under the scene's Pub node: a list on the right, a
 * description panel on the left, and a yes/no popup and an OK popup centred on screen. PageScroll
 * refills the description for a list type and index, and the description button opens the asking
 * popup through DescriptionButtonDo. PopupButtonDo then either hires through MercenaryHire and
 * shows the result popup, or closes the result popup and restores the list. _currentViewingElement
 * carries the selected entry between all of these steps.
 */
using UnityEngine;

public class PubController : BuildingController
{
	/// <summary>
	/// MakeComponents creates all four dialogs and ReleaseSelf releases them. ShowUI and HideUI
	/// only switch their game objects on and off.
	/// </summary>
	private PubListDialog		_pubListDialog;
	private PubDescDialog		_pubDescDialog;
	private PopupDialog			_askingPopupDialog;
	private PopupDialog			_resultPopupDialog;

////////////////////////////////////////////////////////////////////////////////////////

	public PubController() : base()
	{

	}

	/// <summary>
	/// Declared with new, so it hides BuildingController.ReleaseSelf and runs only through a
	/// PubController-typed reference. The null checks let it run before MakeComponents or more than
	/// once, and the base release comes last.
	/// </summary>
	public new void ReleaseSelf()
	{
		if (_pubListDialog != null)
		{
			_pubListDialog.ReleaseSelf();
			_pubListDialog = null;
		}

		if (_pubDescDialog != null)
		{
			_pubDescDialog.ReleaseSelf();
			_pubDescDialog = null;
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

		base.ReleaseSelf();
	}

	protected override void MakeComponents()
	{
		// Transform.Find returns null when a child is missing, so without BG_Buildings/Pub under
		// the main camera the following Find would throw.
		_parent	= Camera.main.transform.Find("BG_Buildings").Find("Pub");

		_ownerRenderer = _parent.Find("Owner").GetComponent<EasyMotion2D.SpriteRenderer>();
		_ownerRenderer.visible = true;

		float padding = 4.0f;
		float between = 420.0f;
		// With a 1024x768 screen the list rect is (420, 4, 596, 760). The description rect below
		// is (4, 4, 412, 320), so the two panels sit side by side with a 4 unit gap at x 416 to
		// 420.
		Rect rect = new Rect(between, padding, _cameraUtil.screenWidth - between - padding * 2.0f, _cameraUtil.screenHeight - padding * 2.0f);
		_pubListDialog = new PubListDialog(DialogTitleType.LargeGoldNSefirah, rect, 2, _parent);
		_pubListDialog.SetBuildingController(this);
		_pubListDialog.UpdateMoney();
		_pubListDialog.SetActivate(true, true);
		
		rect = new Rect(padding, padding, between - padding * 2.0f, 320.0f);
		_pubDescDialog = new PubDescDialog(rect, _parent);
		_pubDescDialog.SetBuildingController(this);
		_pubDescDialog.SetActivate(true, false);

		float width2 = 600.0f;
		float height2 = 400.0f;
		// With fixed half sizes of 512 and 384 this gives (212, 184, 600, 400). Both popups share
		// the rect and start inactive.
		Rect rect2 = new Rect(_cameraUtil.fixedHalfScreenWidth - width2 * 0.5f, _cameraUtil.fixedHalfScreenHeight - height2 * 0.5f, width2, height2);
		_askingPopupDialog = new PopupDialog(rect2, PopupDialogType.YesNo, _parent);
		_askingPopupDialog.SetBuildingController(this);
		_askingPopupDialog.SetActivate(false, false);
		
		_resultPopupDialog = new PopupDialog(rect2, PopupDialogType.OK, _parent);
		_resultPopupDialog.SetBuildingController(this);
		_resultPopupDialog.SetActivate(false, false);


		// MakeParamData calls SetActivate on _pubDescDialog, so the description must be built
		// after that dialog exists. With no current entry it returns null and the panel gets null
		// text.
		_currentViewingElement = _pubListDialog.GetCurrentDescData();
		PubDescParamData paramData = MakeParamData();
		_pubDescDialog.SetText(paramData);
	}

	protected override void ShowUI()
	{
		_pubListDialog.selfTransform.gameObject.SetActiveRecursively(true);
		// Reads the list's current entry again on each show, and only shows the description panel
		// when there is one. Both popups always start hidden.
		_currentViewingElement = _pubListDialog.GetCurrentDescData();
		if (_currentViewingElement != null)
		{
			_pubDescDialog.selfTransform.gameObject.SetActiveRecursively(true);
		}
		_askingPopupDialog.selfTransform.gameObject.SetActiveRecursively(false);
		_resultPopupDialog.selfTransform.gameObject.SetActiveRecursively(false);

		_pubListDialog.HireListUpdate();
		_pubListDialog.UpdateMoney();

		if (_ownerRenderer != null)
		{
			_ownerRenderer.visible = true;
		}

		_pubListDialog.ActivateListener(true);
	}
	public override void HideUI()
	{
		// Every dialog is null-checked, so HideUI also works before MakeComponents or after
		// ReleaseSelf.
		if (_pubDescDialog != null)
		{
			_pubDescDialog.selfTransform.gameObject.SetActiveRecursively(false);
		}

		if (_pubListDialog != null)
		{
			_pubListDialog.selfTransform.gameObject.SetActiveRecursively(false);
			_pubListDialog.ActivateListener(false);
		}

		if (_askingPopupDialog != null)
		{
			_askingPopupDialog.selfTransform.gameObject.SetActiveRecursively(false);
		}

		if (_resultPopupDialog != null)
		{
			_resultPopupDialog.selfTransform.gameObject.SetActiveRecursively(false);
		}

		if (_ownerRenderer != null)
		{
			_ownerRenderer.visible = false;
		}
	}

	public override void PageScroll(ListElementType type, int index)
	{
//		set new description data
		if (index >= 0)
		{
			// A non-negative index selects an entry that is later cast straight to MercenaryId. If
			// nothing was selected, the list's current data object is taken first and then given
			// the new type and index. A negative index clears the selection and the panel.
			if (_currentViewingElement == null)
			{
				_currentViewingElement = _pubListDialog.GetCurrentDescData();
			}
			_currentViewingElement.type = type;
			_currentViewingElement.index = index;
			_pubDescDialog.SetText(MakeParamData());
		}
		else
		{
			_currentViewingElement = null;
			_pubDescDialog.SetText(null);
		}
	}

	public override void ClearDescription()
	{
		_pubDescDialog.SetText(null);
	}

	public override void DescriptionButtonDo()	// hire
	{
		// Marks a popup as open and deactivates the list and description before the asking popup
		// appears. _returnable stays false until the result popup is closed with OK.
		_gameManager.popupFloating = true;

		SoundManager.instance.Play(EffectSoundId.Btn_01);

		_pubListDialog.SetActivate(false, true);
		_pubDescDialog.SetActivate(false, true);

		// show checking popup
		string aTitle = string.Empty;
		string bDescription0 = string.Empty;
		string cDescription1 = string.Empty;
		string price = string.Empty;

		CurrencyType currency;
		
		// Needs a selection, because a null _currentViewingElement would throw here. List indices
		// must match MercenaryId values.
		MercenaryId mid = (MercenaryId)(_currentViewingElement.index);
		BaseCharacterData baseCharacterData = CharacterDataPool.instance.GetCharacterData(mid);

		aTitle = TextManager.GetText("PubAskingPopupTitle_Hire");
		bDescription0 = TextManager.GetText("PubAskingPopupDescription_Hire");
		cDescription1 = TextManager.GetText(mid.ToString());

		// Gold wins whenever priceGold is positive. For example, priceGold 0 and priceSefirah 30
		// show "30" with CurrencyType.Sefirah.
		if (baseCharacterData.priceGold > 0)
		{
			price = baseCharacterData.priceGold.ToString();
			currency = CurrencyType.Gold;
		}
		else
		{
			price = baseCharacterData.priceSefirah.ToString();
			currency = CurrencyType.Sefirah;
		}
		
		string yes = TextManager.GetText("ButtonText_Yes");
		string no = TextManager.GetText("ButtonText_No");

		PopupDialogParamData data = new PopupDialogParamData(aTitle, bDescription0, cDescription1, price, yes, no, currency);

		_askingPopupDialog.SetActivate(true, true);
		_askingPopupDialog.SetText(data);
		
		_returnable = false;
	}

	public override void PopupButtonDo(PopupButtonType type)
	{
		// OK closes the result popup after refreshing the hire list and money. The list is
		// reactivated only while a hirable mercenary remains.
		if (type == PopupButtonType.Ok)	// close result popup
		{
			_pubListDialog.HireListUpdate();
			_pubListDialog.UpdateMoney();
			_resultPopupDialog.SetActivate(false, false);
			
			if (_pubListDialog.IsHaveHirableMerc())
			{
				_pubListDialog.SetActivate(true, true);
			}
			else
			{
				_pubListDialog.SetActivate(false, false);
			}
			
			// disable popup
			_returnable = true;
			
			_gameManager.popupFloating = false;
		}
		else	// checking result popup
		{
			_gameManager.popupFloating = true;

		//	show result popup
			string aTitle = string.Empty;
			string bDescription1 = string.Empty;
			string cDescription2 = string.Empty;
			string title = TextManager.GetText(((MercenaryId)_currentViewingElement.index).ToString());
			
			// YES
			if (type == PopupButtonType.Yes)
			{
				// The hire runs before the result texts are built. Yes prefixes the mercenary's
				// name to the first line, and No leaves the third line empty.
				MercenaryHire();
				
				aTitle = TextManager.GetText("PubResultPopupTitle_Hire");
				bDescription1 = title + TextManager.GetText("PubResultPopupDescription_Hire_0");
				cDescription2 = TextManager.GetText("PubResultPopupDescription_Hire_1");
			}
			else// NO
			{
				aTitle = TextManager.GetText("PubResultPopupTitle_HireCancel");
				bDescription1 = TextManager.GetText("PubResultPopupDescription_HireCancel_0");
			}
			
			_askingPopupDialog.SetActivate(false, false);
			
			string ok = TextManager.GetText("ButtonText_Ok");
			
			// The result popup has only an OK button, with an empty price and empty second button
			// text.
			PopupDialogParamData data = new PopupDialogParamData(aTitle, bDescription1, cDescription2, string.Empty,
															ok, string.Empty, CurrencyType.Gold);
			
			_resultPopupDialog.SetText(data);
			_resultPopupDialog.SetActivate(true, true);
		}
	}

////////////////////////////////////////////////////////////////////

	private void MercenaryHire()
	{
		// Pays in gold when priceGold is positive, otherwise in sefirah, and only when the balance
		// covers the price. For example, 500 gold and a price of 300 leave 200 and add 300 to
		// _goldUsingCount before the achievement check and save. The sefirah path plays no sound
		// and keeps no usage count.
		MercenaryId mid = (MercenaryId)(_currentViewingElement.index);
		BaseCharacterData baseCharacterData = CharacterDataPool.instance.GetCharacterData(mid);

		int needGold;
		needGold = baseCharacterData.priceGold;
		if( needGold > 0 )
		{
			if( GameManager.instance.commonSaveData._ownGolds >= needGold )
			{
				// 용병 구입
				_gameManager.MercenaryHire( (MercenaryId)_currentViewingElement.index );

				SoundManager.instance.Play(EffectSoundId.Gold);

				// g 소비
				_gameManager.commonSaveData._ownGolds -= needGold;
				_gameManager.commonSaveData._goldUsingCount += needGold;
				AchievementManager.instance.CheckGoldUse();

				_gameManager.SaveProfile();
			}
		}
		else
		{
			int needSefirah = baseCharacterData.priceSefirah;

			if( GameManager.instance.commonSaveData._ownSefirahs >= needSefirah )
			{
				_gameManager.MercenaryHire( (MercenaryId)_currentViewingElement.index );

				// s 소비
				_gameManager.commonSaveData._ownSefirahs -= needSefirah;

				_gameManager.SaveProfile();
			}
		}

		// _flurryParam is a reused field, so it is cleared before each event. The event is logged
		// whether or not a payment was made.
		_flurryParam.Clear();
		_flurryParam.Add("MercenaryName", baseCharacterData.mercenaryId.ToString());
		_flurryParam.Add("HiredCount", _gameManager.currentProfile.GetHiredMercenaryCount().ToString() + " hired" );
		_flurryParam.Add("LastClearStage", "StageId " + _gameManager.currentProfile._progressStageLevel.ToString() );
		CRFlurryManager.instance.LogEvent("HireMercenary", _flurryParam, false);
	}

	private PubDescParamData MakeParamData()
	{
		// Checks sefirah first, the reverse of DescriptionButtonDo's gold-first order. For
		// example, priceSefirah 300 with 200 owned gives the NotEnoughSefirah text, enable false,
		// and a deactivated description dialog. Affording the price activates the dialog and sets
		// enable to true.
		if (_currentViewingElement == null)
		{
			return null;
		}
		
		MercenaryId mid = (MercenaryId)(_currentViewingElement.index);
		BaseCharacterData baseCharacterData = CharacterDataPool.instance.GetCharacterData(mid);
		StatusData status = baseCharacterData.status;
		
		string title = TextManager.GetText(mid.ToString());
		string job = TextManager.GetText(baseCharacterData.classType.ToString());
		
		int atk = status.currentLevelAtk;
		int def = status.currentLevelDef;
		int hp = status.currentLevelMaxHp;
		string button = string.Empty;
		bool enable = false;
		bool sefirahFlag = false;
		int price;
		if (baseCharacterData.priceSefirah > 0)
		{
			sefirahFlag = true;
			int ownSefirah = _gameManager.commonSaveData._ownSefirahs;
			price = baseCharacterData.priceSefirah;
			
			if (price > ownSefirah)
			{
				button = TextManager.GetText("PubDescButton_NotEnoughSefirah");
				_pubDescDialog.SetActivate(false, true);
			}
			else
			{
				enable = true;
				button = TextManager.GetText("PubDescButton_Hire");
				_pubDescDialog.SetActivate(true, true);
			}
		}
		else
		{
			int ownGold = _gameManager.commonSaveData._ownGolds;
			price = baseCharacterData.priceGold;
			
			if (price > ownGold)
			{
				button = TextManager.GetText("PubDescButton_NotEnoughGold");
				_pubDescDialog.SetActivate(false, true);
			}
			else
			{
				enable = true;
				button = TextManager.GetText("PubDescButton_Hire");
				_pubDescDialog.SetActivate(true, true);
			}
		}
		
		PubDescParamData data = new PubDescParamData(title, job, atk, def, hp, price, sefirahFlag, button, enable);
		
		return data;
	}
}
