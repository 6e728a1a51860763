/*
 * Draw depth values for the main scene, all implicit after PopUpMenuText = 1, so they run
 * contiguously from 0 to 88 with no reserved gaps. Each widget group lists its text first and its
 * background last, keeping that group's layers in a fixed relative order. Inserting or removing
 * any entry shifts every value after it.
 */
using UnityEngine;

public enum MainSceneDepth : int
{
	Reserved = 0,

	PopUpMenuText = 1,
	PopUpMenuImage,
	
	PopUpMenuButtonText,
	PopUpMenuButtonTextShadow,
	
	PopUpMenuButtonSelect,
	PopUpMenuButtonNormal,
	PopUpMenuEdge,
	PopUpMenuHLine,
	PopUpMenuVLine,
	PopUpMenuBG,
	PopUpMenuBackBlinder,
	 
		
	CenterTopTitleText,
	CenterTopTitleTextShadow,
	CenterTopTitleImage,
		
	SpeechPlumage,
		
	NameTagText ,
	NameTagEdge,
	NameTagLine,
	NameTagBG,
	SpeechText ,
	SpeechEdge,
	SpeechLine,
	SpeechBG,
	SpeechIllust,
	
	ScreenBlinderBlack,
	
	StageSelSpeechText,
	StageSelNameTagText,
	StageSelSpeechIllust,
	
		
	BackBtnSelImage,
	BackBtnOrgImage ,
		
	IconBlindText,
	IconBlindTextShadow,
	IconBlind,
	IconImageOverSelect,
	IconSelectCoverFrame,
	IconSelectFrame,
	IconFrame,
	IconNormalState,
		
	IconBG,
	IconShadow,
		
	
	DialogText,
	DialogIcon,
	
	DialogButtonSelect,
	DialogButtonNormal,
	
	DialogFrame,
	
	DialogTabEdge,
	DialogTabLine,
	DialogTabBG,
	
	DialogInnerEdge,
	DialogInnerLine,
	DialogInnerDecoTripleLine,
	DialogInnerBG,
	
	DialogOutterEdge,
	DialogOutterLine,
	DialogOutterBG,
	
/////////////////////////////////////////////////////////////////////////////////////////

	ProgressBarText,
 	/// <summary>
 	/// The progress bar block spans 56 (ProgressBarText) to 63 (ProgressFrameBG).
 	/// </summary>
 	ProgressFrameEdge,
	ProgressFrameLine,
	ProgressGaugeEdge,
	ProgressGaugeLine,
	ProgressVaryEdge,
	ProgressVaryLine,
	ProgressFrameBG,
	
/////////////////////////////////////////////////////////////////////////////////////////
	
	SlotCharacters,
	/// <summary>
	/// SlotCharacters sits at 64, so node entries begin here at 65.
	/// </summary>
	NodeText,

	NodeThumbIcon,
	NodeLockImage,
	NodeAddImage,
	NodeSelImage,
	NodeTextShadow,
	NodeOrgImage,
	NodeBackImage,
	Branch,
	BuildingInsideBG,
	
	BuildingNewEvent,
	
	BuildingSignText,
	BuildingSignTextShadow,
	
	BuildingSignSel,
	BuildingSignOrg,
	
	BGEffect0,
	BGEffect1,
	BGEffect2,
	
	BGAnimationLayer0,
	BGAnimationLayer1,
	BGAnimationLayer2,
	BGAnimationLayer3,
	BGAnimationLayer4,
	
	/// <summary>
	/// BGImage is the highest value, 88, placed after every other layer.
	/// </summary>
	BGImage,
}
