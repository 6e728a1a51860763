/*
 * Runs the hall-of-fame screen: a list of achievements, a description panel for the selected one,
 * and a yes/no question followed by an OK popup for claiming its reward. Achievements are looked
 * up in AchievementManager.instance.achievementDataList by the selected element's index. Only an
 * achievement in the Clear state gets the claim button text or accepts a double tap. Yes calls
 * GetReward on the achievement, and OK refreshes the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HallOfFameController : BuildingController
{
	/// <summary>
	/// Built in MakeComponents; ReleaseSelf releases each one and nulls its field before calling
	/// the base class.
	/// </summary>
	AchieveListDialog _achieveListDialog = null;
	AchieveDescDialog _achieveDescDialog = null;
	PopupDialog _askingPopupDialog = null;
	PopupDialog _resultPopupDialog = null;
	
	
	public HallOfFameController()
	{
	}
	
	public void ReleaseSelf()
	{
		if( _achieveListDialog != null ) {
			_achieveListDialog.ReleaseSelf();
			_achieveListDialog = null;
		}
		if( _achieveDescDialog != null ) {
			_achieveDescDialog.ReleaseSelf();
			_achieveDescDialog = null;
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
		// Requires a HallOfFame node with an Owner sprite under the camera's BG_Buildings child.
		_parent = Camera.main.transform.Find("BG_Buildings").Find("HallOfFame");
		_ownerRenderer = _parent.Find("Owner").GetComponent<EasyMotion2D.SpriteRenderer>();
		_ownerRenderer.visible = true;
		
		
		
		// Dialog components
		float padding = 4.0f;
		
		float descW = 420.0f;
		
		// The list sits right of the description column: x 420, y 4, width screenWidth - 428,
		// height screenHeight - 8. The description rect below is (4, 4, 412, 320).
		Rect rect = new Rect(descW, padding, 
		                     _cameraUtil.screenWidth - descW - padding * 2.0f, _cameraUtil.screenHeight - padding * 2.0f );
		
		_achieveListDialog = new AchieveListDialog(DialogTitleType.LargeSingleString, rect, 2, _parent);
		_achieveListDialog.SetBuildingController(this);
		_achieveListDialog.SetActivate(true, true);
		
		
		// Description dialog
		rect = new Rect(padding, padding, descW - padding * 2.0f, 320.0f);
		_achieveDescDialog = new AchieveDescDialog(rect, _parent);
		_achieveDescDialog.SetBuildingController(this);
		// Unlike the forge, the description dialog starts with SetActivate(true, false), and
		// ShowUI shows it together with the list.
		_achieveDescDialog.SetActivate(true, false);
		
		
		// Asking popup
		float width = 600.0f;
		float height = 400.0f;
		
		// Both popups share one 600 by 400 rect centred on the fixed half-screen point.
		rect = new Rect(_cameraUtil.fixedHalfScreenWidth - width * 0.5f, _cameraUtil.fixedHalfScreenHeight - height * 0.5f, width, height);
		
		_askingPopupDialog = new PopupDialog (rect, PopupDialogType.YesNo, _parent);
		_askingPopupDialog.SetBuildingController(this);
		_askingPopupDialog.SetActivate(false, false);
		
		_resultPopupDialog = new PopupDialog (rect, PopupDialogType.OK, _parent);
		_resultPopupDialog.SetBuildingController(this);
		_resultPopupDialog.SetActivate(false, false);
	}
	
	/// <summary>
	/// Reactivates the list and description, hides both popups and refreshes the achievement list
	/// before enabling its listener.
	/// </summary>
	protected override void ShowUI()
	{
		_achieveListDialog.selfTransform.gameObject.SetActiveRecursively( true );
		_achieveDescDialog.selfTransform.gameObject.SetActiveRecursively( true );
		_askingPopupDialog.selfTransform.gameObject.SetActiveRecursively(false);
		_resultPopupDialog.selfTransform.gameObject.SetActiveRecursively(false);
		
		if( _ownerRenderer != null ) _ownerRenderer.visible = true;
		
		_achieveListDialog.AchieveListUpdate();
		_achieveListDialog.ActivateListener(true);
	}
	
	/// <summary>
	/// Each field is checked for null, so this also works before MakeComponents or after
	/// ReleaseSelf.
	/// </summary>
	public override void HideUI()
	{
		if( _achieveListDialog != null ) {
			_achieveListDialog.selfTransform.gameObject.SetActiveRecursively( false );
			_achieveListDialog.ActivateListener(false);
		}
		if( _achieveDescDialog != null ) {
			_achieveDescDialog.selfTransform.gameObject.SetActiveRecursively( false );
		}
		if(_askingPopupDialog != null) {
			_askingPopupDialog.selfTransform.gameObject.SetActiveRecursively(false);
		}
		if(_resultPopupDialog != null) {
			_resultPopupDialog.selfTransform.gameObject.SetActiveRecursively(false);
		}
		
		if( _ownerRenderer != null ) _ownerRenderer.visible = false;
	}
	
	
	/// <summary>
	/// Replaces the previous highlight through ReleaseElement, records the element and fills the
	/// description from MakeParamData; the drag lock is lifted at the end.
	/// </summary>
	public override void SelectListElement ( CRListElement elementRendererSet, ListElementType type, int index, int listIndex ){
		ReleaseElement();
		
		_selectedElement = elementRendererSet;
		_selectedElement.mainSelectRenderer.visible = true;
		
		_currentViewingElement.type = type;
		_currentViewingElement.index = index;
		_currentViewingElement.listIndex = listIndex;
		
		_achieveDescDialog.SetText( MakeParamData() );
		
		_dragMutex = false;
	}
	
	
	public override void PageScroll( ListElementType type, int index ){
		ClearDescription();
	}
	
	public override void ClearDescription()
	{
		_achieveDescDialog.SetText( null );
	}
	
	
	/// <summary>
	/// A double tap opens the claim popup only for Clear achievements, through the same delayed
	/// call the button path uses; otherwise it just lifts the drag lock. No ReleaseElement or
	/// description refresh happens here.
	/// </summary>
	public override void DoubleTabListElement( ListCallerType callerType, CRListElement elementRendererSet, ListElementType type, int elementIndex, int listIndex ) {
		_selectedElement = elementRendererSet;
		
		_currentViewingElement.type = type;
		_currentViewingElement.index = elementIndex;
		_currentViewingElement.listIndex = listIndex;
		
		
		BaseAchievementData achieveData = AchievementManager.instance.achievementDataList[_currentViewingElement.index];
		
		if( achieveData.achievementState == AchievementStateType.Clear ) {
			StartCoroutine( DescriptionButtonDoCaller() );
		}
		else {
			_dragMutex = false;
		}
	}
	
	
	/// <summary>
	/// Waits one fixed-update step, opens the claim popup, then hides the description dialog and
	/// lifts the drag lock.
	/// </summary>
	IEnumerator DescriptionButtonDoCaller()	{
		yield return new WaitForFixedUpdate();
		
		this.DescriptionButtonDo();
		_achieveDescDialog.SetActivate(false, true);
		_dragMutex = false;
	}
	
	
	
	/// <summary>
	/// Disables the list and description, marks a popup as floating and clears _returnable; the OK
	/// branch of PopupButtonDo restores these.
	/// </summary>
	public override void DescriptionButtonDo () {
		_gameManager.popupFloating = true;
		
		SoundManager.instance.Play(EffectSoundId.Btn_01);
		_achieveListDialog.SetActivate(false, true);
		_achieveDescDialog.SetActivate(false, true);
		
		BaseAchievementData achieveData = AchievementManager.instance.achievementDataList[_currentViewingElement.index];
		
		string popupTitle = TextManager.GetText("HallOfFameAskingPopupTitle_Receive");
		string title = achieveData.title;
		string description = TextManager.GetText("HallOfFameAskingPopupDescription_Receive");
		string none = string.Empty;
		string yesString = TextManager.GetText("ButtonText_Yes");
		string noString = TextManager.GetText("ButtonText_No");
		
		// The achievement title and the prompt text fill the second and third slots, with an empty
		// fourth slot and no currency.
		PopupDialogParamData paramData = new PopupDialogParamData(popupTitle, title, description, none, yesString, noString, CurrencyType.None);
		
		_askingPopupDialog.SetActivate(true, true);
		_askingPopupDialog.SetText( paramData );
		
		_returnable = false;
	}
	
	
	
	public override void PopupButtonDo (PopupButtonType type)
	{
		// Ok refreshes the list, closes the result popup, removes the highlight and re-enables the
		// list and leaving.
		if(type == PopupButtonType.Ok) {
			_achieveListDialog.AchieveListUpdate();
			_resultPopupDialog.SetActivate(false, false);
			_selectedElement.mainSelectRenderer.visible = false;
			_achieveListDialog.SetActivate(true, true);
			_returnable = true;
			_gameManager.popupFloating = false;
		}
		else {
			_gameManager.popupFloating = true;
			
			string resultTitle = string.Empty;
			string resultTitle2 = string.Empty;
			string resultDesc = string.Empty;
			
			BaseAchievementData achieveData = AchievementManager.instance.achievementDataList[_currentViewingElement.index];
			
			if(type == PopupButtonType.Yes) {
				// The reward is granted before the result text is built.
				this.RewardDo();
				
				resultTitle = TextManager.GetText("HallOfFameResultPopupTitle_Receive");
				resultTitle2 = achieveData.title;
				resultDesc = TextManager.GetText("HallOfFameResultPopupDescription_Receive");
			}
			else {
				
				resultTitle = TextManager.GetText("HallOfFameResultPopupTitle_Cancel");
				// On cancel, the cancel description fills the second slot and the third slot stays
				// empty.
				resultTitle2 = TextManager.GetText("HallOfFameResultPopupDescription_Cancel");
				resultDesc = string.Empty;
			}
			
			_askingPopupDialog.SetActivate(false, false);
			
			string okString = TextManager.GetText("ButtonText_Ok");
			
			PopupDialogParamData paramData = new PopupDialogParamData(resultTitle, resultTitle2, resultDesc, string.Empty, okString, string.Empty, CurrencyType.None);
			_resultPopupDialog.SetText(paramData);
			_resultPopupDialog.SetActivate(true, true);
		}
	}
	
	
	
	/// <summary>
	/// Leaves the reward entirely to the achievement's GetReward; no counters are changed and
	/// nothing is saved in this method.
	/// </summary>
	void RewardDo() {
		BaseAchievementData achieveData = AchievementManager.instance.achievementDataList[_currentViewingElement.index];
		
		achieveData.GetReward();
	}
	
	
	/// <summary>
	/// Only Clear achievements get the receive button text and SetActivate(true, true); otherwise
	/// buttonString stays null and the dialog gets (false, true). The reward line is the localised
	/// label, a colon and a space, then rewardDescription.
	/// </summary>
	AchieveDescParamData MakeParamData() {
		
		BaseAchievementData achieveData = AchievementManager.instance.achievementDataList[_currentViewingElement.index];
		
		string buttonString = null;
		
		if( achieveData.achievementState == AchievementStateType.Clear ) {
			buttonString = TextManager.GetText("HallOfFameDescButton_Receive");
			
			_achieveDescDialog.SetActivate(true, true);
		} else {
			_achieveDescDialog.SetActivate(false, true);
		}
		
		string description = TextManager.GetText("HallOfFameDesc_Reward") + ": " + achieveData.rewardDescription;
		
		
		AchieveDescParamData paramData = new AchieveDescParamData(achieveData.title, achieveData.description, description, buttonString);
		return paramData;
	}
}
