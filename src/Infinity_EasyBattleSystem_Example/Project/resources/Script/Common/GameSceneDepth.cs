/*
 * Draw depth values for the game scene, set mostly by implicit numbering. UI entries run
 * contiguously from 1 (InGameMenuText) to 64 (HPBAR_FrameBG); the background band restarts at 257,
 * so UI and world depths do not overlap. Inserting an entry shifts every later implicit value.
 */
using UnityEngine;

public enum GameSceneDepth : int
{
	Reserved = 0,

	InGameMenuText = 1 ,
	InGameMenuImage,	 
	InGameMenuEdge,	
	InGameMenuLine,		
	InGameMenuBG,	
		
	PopUpMenuText ,
	PopUpMenuImage,
	PopUpMenuEdge,
	PopUpMenuHLine,
	PopUpMenuVLine,
	PopUpMenuBG,
	ScreenBlinderUnderMenu,
	InGameMenuIcon,
	
	TitleText ,
	TitleImageFX,
	TitleImage,
	TitleBG,	
	StoryText,
	StoryTextShadow,
	StoryIllust,
	
	ResultExpBarText ,
	ResultExpBarFrameEdge,
	ResultExpBarFrameLine,
	ResultExpBarFollowEdge,
	ResultExpBarFollowLine,
	ResultExpBarPreEdge,
	ResultExpBarPreLine,
	ResultExpBarFrameBG,
	RewardIcon,

	RewardText,
	RewardTextShadow,
	RewardImages,
	RewardFrame,
	RewardFog_0,
	
	RewardFog_1, RewardFog_2,			 
	RewardCircle, RewardTitleBG,
	RewardBG,
	
	TimerText,
	
	TimerBG,
	 
	NameTagText,
	NameTagEdge,
	NameTagLine,
	NameTagBG,
	
	SpeechText ,
	SpeechEdge,
	SpeechLine,
	SpeechBG,
	SpeechIllust,
	
	ScreenBlinderWhite,
	ScreenBlinderBlack,
	ScreenBlinderColor,
	
	SkillIconFx,
	SkillIconFrame,
	SkillIconBlind,
	SkillIconImage,
	
	    HPBAR_FrameEdge,
	    HPBAR_FrameLine,
	    HPBAR_FollowEdge,
	    HPBAR_FollowLine,
	    HPBAR_PreEdge,
	    HPBAR_PreLine,
	    HPBAR_FrameBG,
	
	/////////////////////////////////////////////
	
	BGFront00 = 256+ 1,
	BGFront01,
	BGFront02,
	BGFront03,
	BGFront04,
	BGFront05,
	BGFront06,
	BGFront07,
	BGFront08,
	BGFront09,
	
	/// <summary>
	/// CharacterDepthMin is 267 (BGFront00 is 257, plus ten entries), which is why
	/// CharacterDepthMax is 267+200, leaving 201 character slots from 267 to 467.
	/// </summary>
	CharacterDepthMin,
	CharacterDepthMax = 267+200,
	
	CharacterSelectRound,
	CharacterCommandLine,
	BottomFX,
	
    CharacterShadowDepth,
    
    BattleField_00,
    BattleField_01,
    BattleField_02,
    BattleField_03,
    BattleField_04,
    BattleField_Main,
    
	/// <summary>
	/// BGRear00 is pinned at 478, just after BattleField_Main (477); one more entry between
	/// CharacterDepthMax and here would make them share 478.
	/// </summary>
	BGRear00 = 478,
	BGRear01,
	BGRear02,
	BGRear03,
	BGRear04,
	BGRear05,
	BGRear06,
	BGRear07,
	BGRear08,
	BGRear09,

    BGRear10,
    BGRear11,
    BGRear12,
    BGRear13,
    BGRear14,
	
	TouchHelperImage
}
