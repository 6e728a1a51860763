/*
 * Builds a static table of sprite descriptors for dialog borders, tabs, slots, arrows, buttons and
 * icons. Each descriptor is a CRSpriteData that names an asset file, an asset group, a sprite
 * index, a depth, an anchor corner and a render mode. The public static fields are shared by any
 * code that reads them. Until InitData runs they hold only their type's default value, so InitData
 * must be called before a caller reads them. InitData writes literal constants only, so calling it
 * a second time writes the same values again. Border sets come as Line and Edge entries whose
 * anchors name the same side or corner as the entry, for example an EdgeBR anchored BottomRight.
 */
using UnityEngine;

/// <summary>
/// The class has no instance members, only the static fields and InitData, so an instance of it
/// carries no state of its own.
/// </summary>
public class UISettingValues
{
#region PreserveCode
	/// <summary>
	/// InitData gives this entry the same file, group, sprite index 23, depth 55 and TopLeft anchor
	/// as skillIconFrame. The one difference is its Brightness render mode, which no other entry in
	/// this table uses.
	/// </summary>
	public static CRSpriteData	nullValue;
	//스킬버튼
	public static CRSpriteData	skillIconFrame;
	public static CRSpriteData	skillIconBlinder;
	// 컨펌 다이얼로그
	public static CRSpriteData	frameDialogNormalConfirmLineT;
	public static CRSpriteData	frameDialogNormalConfirmLineB;
	public static CRSpriteData	frameDialogNormalConfirmLineL;
	public static CRSpriteData	frameDialogNormalConfirmLineR;
	public static CRSpriteData	frameDialogNormalConfirmEdgeTL;
	public static CRSpriteData	frameDialogNormalConfirmEdgeTR;
	public static CRSpriteData	frameDialogNormalConfirmEdgeBL;
	public static CRSpriteData	frameDialogNormalConfirmEdgeBR;
	// 팝업 다이얼로그
	public static CRSpriteData	frameDialogBattlePopupLineT;
	public static CRSpriteData	frameDialogBattlePopupLineB;
	public static CRSpriteData	frameDialogBattlePopupLineL;
	public static CRSpriteData	frameDialogBattlePopupLineR;
	public static CRSpriteData	frameDialogBattlePopupEdgeTL;
	public static CRSpriteData	frameDialogBattlePopupEdgeTR;
	public static CRSpriteData	frameDialogBattlePopupEdgeBL;
	public static CRSpriteData	frameDialogBattlePopupEdgeBR;
	// 스피치 다이얼로그
	public static CRSpriteData	frameDialogSpeechBG;
	public static CRSpriteData	frameDialogSpeechLineT;
	public static CRSpriteData	frameDialogSpeechEdgeL;
	public static CRSpriteData	frameDialogSpeechEdgeR;
	// 스피치 네임 태그
	public static CRSpriteData	frameDialogSpeechNameTagLineT;
	public static CRSpriteData	frameDialogSpeechNameTagEdgeL;
	public static CRSpriteData	frameDialogSpeechNameTagEdgeR;
	//창 외곽 라인
	public static CRSpriteData	BDOutterDialogLineT;
	public static CRSpriteData	BDOutterDialogLineB;
	public static CRSpriteData	BDOutterDialogLineL;
	public static CRSpriteData	BDOutterDialogLineR;
	public static CRSpriteData	BDOutterDialogLineHalf;
	public static CRSpriteData	BDOutterDialogJointL;
	public static CRSpriteData	BDOutterDialogJointR;
	public static CRSpriteData	BDOutterDialogEdgeTL;
	public static CRSpriteData	BDOutterDialogEdgeTR;
	public static CRSpriteData	BDOutterDialogEdgeBL;
	public static CRSpriteData	BDOutterDialogEdgeBR;
	
	//창 메인 라인
	public static CRSpriteData	BDInnerDialogLineT;
	public static CRSpriteData	BDInnerDialogLineB;
	public static CRSpriteData	BDInnerDialogLineL;
	public static CRSpriteData	BDInnerDialogLineR;
	public static CRSpriteData	BDInnerDialogEdgeTL;
	public static CRSpriteData	BDInnerDialogEdgeTR;
	public static CRSpriteData	BDInnerDialogEdgeBL;
	public static CRSpriteData	BDInnerDialogEdgeBR;
	
	//장비창 요소
	public static CRSpriteData	BDTabDialogDecoBarEdgeL;
	public static CRSpriteData	BDTabDialogDecoBarEdgeR;
	public static CRSpriteData	BDTabDialogDecoBarLine;
	public static CRSpriteData	BDTabDialogTabLargeEnable;
	public static CRSpriteData	BDTabDialogTabLargeDisable;
	public static CRSpriteData	BDTabDialogTabSmallEnable;
	public static CRSpriteData	BDTabDialogTabSmallDisable;
	
	/// <summary>
	/// LineTL and LineTR point at the same sprite, 39, and differ only in anchor. Changing the
	/// index on one of them without the other makes the two top halves draw different sprites.
	/// </summary>
	public static CRSpriteData	BDTabDialogLineTL;
	public static CRSpriteData	BDTabDialogLineTR;
	public static CRSpriteData	BDTabDialogLineB;
	public static CRSpriteData	BDTabDialogLineL;
	public static CRSpriteData	BDTabDialogLineR;
	public static CRSpriteData	BDTabDialogEdgeTL;
	public static CRSpriteData	BDTabDialogEdgeTR;
	public static CRSpriteData	BDTabDialogEdgeBL;
	public static CRSpriteData	BDTabDialogEdgeBR;
	
	/// <summary>
	/// These are per-tab icon pairs in group 6, all at depth 38 and anchored BottomCenter. As with
	/// the generic tabs, Enable is Disable plus one; for example WeaponEnable is 60 and
	/// WeaponDisable is 59.
	/// </summary>
	public static CRSpriteData	BDTabDialogTabLargeBagEnable;
	public static CRSpriteData	BDTabDialogTabLargeBagDisable;
	public static CRSpriteData	BDTabDialogTabLargeMercenaryEnable;
	public static CRSpriteData	BDTabDialogTabLargeMercenaryDisable;
	public static CRSpriteData	BDTabDialogTabSmallWeaponEnable;
	public static CRSpriteData	BDTabDialogTabSmallWeaponDisable;
	public static CRSpriteData	BDTabDialogTabSmallArmorEnable;
	public static CRSpriteData	BDTabDialogTabSmallArmorDisable;
	public static CRSpriteData	BDTabDialogTabSmallAccessoryEnable;
	public static CRSpriteData	BDTabDialogTabSmallAccessoryDisable;
	public static CRSpriteData	BDTabDialogTabSmallBagEnable;
	public static CRSpriteData	BDTabDialogTabSmallBagDisable;
	
	/// <summary>
	/// The slot body comes from group 6: frame 44 at depth 37 and background 40 at depth 39, both
	/// anchored Center. The slot's corner and side pieces come from group 5, with sprites 0 to 7 at
	/// depths 49 and 50.
	/// </summary>
	public static CRSpriteData	BDCharSlotFrame;
	public static CRSpriteData	BDCharSlotBG;
	public static CRSpriteData	BDCharSlotFrameEdgeTL;
	public static CRSpriteData	BDCharSlotFrameEdgeTR;
	public static CRSpriteData	BDCharSlotFrameEdgeBL;
	public static CRSpriteData	BDCharSlotFrameEdgeBR;
	public static CRSpriteData	BDCharSlotFrameLineT;
	public static CRSpriteData	BDCharSlotFrameLineB;
	public static CRSpriteData	BDCharSlotFrameLineL;
	public static CRSpriteData	BDCharSlotFrameLineR;
	
	/// <summary>
	/// The underbar uses group 6, sprite 34, at depth 37 with a Center anchor. That is the same
	/// depth as the character and item slot frames.
	/// </summary>
	public static CRSpriteData	BDMercenaryNameUnderbar;
	
	/// <summary>
	/// One shared frame (sprite 43, depth 37) sits over per-kind backgrounds at depth 39: Weapon
	/// 42, Armor 39, and three accessory variants 36, 37 and 38. The frame-to-background depth gap
	/// is 2, the same as for the character slot.
	/// </summary>
	public static CRSpriteData	BDItemSlotFrame;
	public static CRSpriteData	BDItemSlotBGWeapon;
	public static CRSpriteData	BDItemSlotBGArmor;
	public static CRSpriteData	BDItemSlotBGAcc_0;
	public static CRSpriteData	BDItemSlotBGAcc_1;
	public static CRSpriteData	BDItemSlotBGAcc_2;
	
	/// <summary>
	/// Both wing entries use depth 2, the smallest depth set anywhere in InitData. Only the wing is
	/// anchored TopLeft; its line is anchored Center.
	/// </summary>
	public static CRSpriteData	BDPopUpWing;
	public static CRSpriteData	BDPopUpWingLine;
	
	/// <summary>
	/// Each Select entry has a sprite index one above its Normal entry and a depth one below it (43
	/// against 44). The confirm and red button pairs further down follow the same rule.
	/// </summary>
	public static CRSpriteData	BDArrowShortNormal;
	public static CRSpriteData	BDArrowShortSelect;
	public static CRSpriteData	BDArrowWideNormal;
	public static CRSpriteData	BDArrowWideSelect;
	
	/// <summary>
	/// The page background uses group 6, sprite 8, at depth 43. That matches the depth of the
	/// Select arrows and Select buttons.
	/// </summary>
	public static CRSpriteData	BDPageBg;
	
	/// <summary>
	/// Depth 75 is the largest depth set in InitData. This entry uses sprite 27 of group 6 and is
	/// anchored BottomCenter.
	/// </summary>
	public static CRSpriteData	StreetNewEvent;
	
	/// <summary>
	/// These five icons share depth 38, group 6 and a Center anchor. Only the sprite index differs:
	/// gold 24, sefirah 28, atk 17, def 22, hp 25.
	/// </summary>
	public static CRSpriteData 	goldIconData;
	public static CRSpriteData 	sefirahIconData;
	public static CRSpriteData 	atkIconData;
	public static CRSpriteData 	defIconData;
	public static CRSpriteData	hpIconData;
	
	/// <summary>
	/// Confirm buttons are anchored Center while red buttons are anchored TopCenter. The two kinds
	/// are therefore positioned from different reference points, and swapping one for the other in
	/// a layout moves where it lands.
	/// </summary>
	public static CRSpriteData	BDConfirmButtonNormal;
	public static CRSpriteData	BDConfirmButtonSelect;
	public static CRSpriteData	BDRedButtonNormal;
	public static CRSpriteData	BDRedButtonSelect;
	
	/// <summary>
	/// The large title's middle line is anchored TopCenter at depth 47. Its two ends are anchored
	/// TopLeft and TopRight at depth 46. They use sprites 20 to 22 of group 5.
	/// </summary>
	public static CRSpriteData	dialogTitleLargeLine;
	public static CRSpriteData	dialogTitleLargeEdgeL;
	public static CRSpriteData	dialogTitleLargeEdgeR;
	
	public static CRSpriteData	dialogTitleSmallGoldFrameLine;
	
	public static CRSpriteData	dialogTitleLargeStringFrameLine;
	public static CRSpriteData	dialogTitleLargeStringFrameEdgeL;
	public static CRSpriteData	dialogTitleLargeStringFrameEdgeR;
	
	/// <summary>
	/// This set uses GameSceneUIAssets group 2, like the speech dialog. Its background reuses
	/// sprite 25 of frameDialogSpeechBG, but at depth 23 instead of 49.
	/// </summary>
	public static CRSpriteData 	StageSelectSpeechBG;
	public static CRSpriteData	StageSelectSpeechLineT;
	public static CRSpriteData	StageSelectSpeechEdgeL;
	public static CRSpriteData	StageSelectSpeechEdgeR;
	
	
	/// <summary>
	/// InitData writes the same six members in each block, all with literal values; nothing is read
	/// or computed. It has to run before any caller reads a field, because until then each field
	/// holds the default value of CRSpriteData.
	/// </summary>
	public static void InitData()
	{
		//	Null
		nullValue.assetFileType				= AssetFileType.GameSceneUIAssets;
		nullValue.assetGroupType			= 2;
		nullValue.spriteType				= 23;
		nullValue.depth						= 55;
		nullValue.anchorType				= EasyMotion2D.SpriteRendererAnchor.TopLeft;
		// Brightness here versus AlphaBlend in every other block is the only thing that separates
		// this entry from skillIconFrame.
		nullValue.renderType				= SpriteRenderModeType.Brightness;
		//스킬버튼
		skillIconFrame.assetFileType		= AssetFileType.GameSceneUIAssets;
		skillIconFrame.assetGroupType		= 2;
		skillIconFrame.spriteType			= 23;
		skillIconFrame.depth				= 55;
		skillIconFrame.anchorType			= EasyMotion2D.SpriteRendererAnchor.TopLeft;
		skillIconFrame.renderType			= SpriteRenderModeType.AlphaBlend;
		
		skillIconBlinder.assetFileType		= AssetFileType.GameSceneUIAssets;
		skillIconBlinder.assetGroupType		= 2;
		// The blinder's depth of 56 is one step above the frame's 55, so the two never share a
		// depth when they are drawn together.
		skillIconBlinder.spriteType			= 6;
		skillIconBlinder.depth				= 56;
		skillIconBlinder.anchorType			= EasyMotion2D.SpriteRendererAnchor.TopLeft;
		skillIconBlinder.renderType			= SpriteRenderModeType.AlphaBlend;
		
		// 컨펌 다이얼로그
		frameDialogNormalConfirmLineT.depth			= 8;
		frameDialogNormalConfirmLineT.assetFileType	= AssetFileType.GameSceneUIAssets;
		frameDialogNormalConfirmLineT.assetGroupType= 2;
		frameDialogNormalConfirmLineT.spriteType	= 16;
		frameDialogNormalConfirmLineT.renderType	= SpriteRenderModeType.AlphaBlend;
		frameDialogNormalConfirmLineT.anchorType	= EasyMotion2D.SpriteRendererAnchor.TopLeft;
		
		frameDialogNormalConfirmLineB.depth			= 8;
		frameDialogNormalConfirmLineB.assetFileType	= AssetFileType.GameSceneUIAssets;
		frameDialogNormalConfirmLineB.assetGroupType= 2;
		frameDialogNormalConfirmLineB.spriteType	= 15;
		frameDialogNormalConfirmLineB.renderType	= SpriteRenderModeType.AlphaBlend;
		// The bottom line anchors BottomLeft while the top line anchors TopLeft. Each one is
		// therefore positioned from the edge it lies on, and the same split holds for left against
		// right.
		frameDialogNormalConfirmLineB.anchorType	= EasyMotion2D.SpriteRendererAnchor.BottomLeft;
		
		frameDialogNormalConfirmLineL.depth			= 9;
		frameDialogNormalConfirmLineL.assetFileType	= AssetFileType.GameSceneUIAssets;
		frameDialogNormalConfirmLineL.assetGroupType= 2;
		frameDialogNormalConfirmLineL.spriteType	= 17;
		frameDialogNormalConfirmLineL.renderType	= SpriteRenderModeType.AlphaBlend;
		frameDialogNormalConfirmLineL.anchorType	= EasyMotion2D.SpriteRendererAnchor.TopLeft;
		
		frameDialogNormalConfirmLineR.depth			= 9;
		frameDialogNormalConfirmLineR.assetFileType	= AssetFileType.GameSceneUIAssets;
		frameDialogNormalConfirmLineR.assetGroupType= 2;
		frameDialogNormalConfirmLineR.spriteType	= 18;
		frameDialogNormalConfirmLineR.renderType	= SpriteRenderModeType.AlphaBlend;
		frameDialogNormalConfirmLineR.anchorType	= EasyMotion2D.SpriteRendererAnchor.TopRight;
		
		frameDialogNormalConfirmEdgeTL.depth		= 7;
		frameDialogNormalConfirmEdgeTL.assetFileType= AssetFileType.GameSceneUIAssets;
		frameDialogNormalConfirmEdgeTL.assetGroupType= 2;
		frameDialogNormalConfirmEdgeTL.spriteType	= 10;
		frameDialogNormalConfirmEdgeTL.renderType	= SpriteRenderModeType.AlphaBlend;
		frameDialogNormalConfirmEdgeTL.anchorType	= EasyMotion2D.SpriteRendererAnchor.TopLeft;
		
		frameDialogNormalConfirmEdgeTR.depth		= 7;
		frameDialogNormalConfirmEdgeTR.assetFileType= AssetFileType.GameSceneUIAssets;
		frameDialogNormalConfirmEdgeTR.assetGroupType= 2;
		frameDialogNormalConfirmEdgeTR.spriteType	= 11;
		frameDialogNormalConfirmEdgeTR.renderType	= SpriteRenderModeType.AlphaBlend;
		frameDialogNormalConfirmEdgeTR.anchorType	= EasyMotion2D.SpriteRendererAnchor.TopRight;
		
		frameDialogNormalConfirmEdgeBL.depth		= 7;
		frameDialogNormalConfirmEdgeBL.assetFileType= AssetFileType.GameSceneUIAssets;
		frameDialogNormalConfirmEdgeBL.assetGroupType= 2;
		frameDialogNormalConfirmEdgeBL.spriteType	= 8;
		frameDialogNormalConfirmEdgeBL.renderType	= SpriteRenderModeType.AlphaBlend;
		frameDialogNormalConfirmEdgeBL.anchorType	= EasyMotion2D.SpriteRendererAnchor.BottomLeft;
		
		frameDialogNormalConfirmEdgeBR.depth		= 7;
		frameDialogNormalConfirmEdgeBR.assetFileType= AssetFileType.GameSceneUIAssets;
		frameDialogNormalConfirmEdgeBR.assetGroupType= 2;
		frameDialogNormalConfirmEdgeBR.spriteType	= 9;
		frameDialogNormalConfirmEdgeBR.renderType	= SpriteRenderModeType.AlphaBlend;
		frameDialogNormalConfirmEdgeBR.anchorType	= EasyMotion2D.SpriteRendererAnchor.BottomRight;
		
		// 팝업 다이얼로그
		frameDialogBattlePopupLineT.depth		= 9;
		frameDialogBattlePopupLineT.assetFileType= AssetFileType.GameSceneUIAssets;
		frameDialogBattlePopupLineT.assetGroupType= 2;
		frameDialogBattlePopupLineT.spriteType	= 16;
		frameDialogBattlePopupLineT.renderType	= SpriteRenderModeType.AlphaBlend;
		frameDialogBattlePopupLineT.anchorType	= EasyMotion2D.SpriteRendererAnchor.TopLeft;
		
		frameDialogBattlePopupLineB.depth		= 9;
		frameDialogBattlePopupLineB.assetFileType= AssetFileType.GameSceneUIAssets;
		frameDialogBattlePopupLineB.assetGroupType= 2;
		frameDialogBattlePopupLineB.spriteType	= 15;
		frameDialogBattlePopupLineB.renderType	= SpriteRenderModeType.AlphaBlend;
		frameDialogBattlePopupLineB.anchorType	= EasyMotion2D.SpriteRendererAnchor.BottomLeft;
		
		frameDialogBattlePopupLineL.depth		= 10;
		frameDialogBattlePopupLineL.assetFileType= AssetFileType.GameSceneUIAssets;
		frameDialogBattlePopupLineL.assetGroupType= 2;
		frameDialogBattlePopupLineL.spriteType	= 17;
		frameDialogBattlePopupLineL.renderType	= SpriteRenderModeType.AlphaBlend;
		frameDialogBattlePopupLineL.anchorType	= EasyMotion2D.SpriteRendererAnchor.TopLeft;
		
		frameDialogBattlePopupLineR.depth		= 10;
		frameDialogBattlePopupLineR.assetFileType= AssetFileType.GameSceneUIAssets;
		frameDialogBattlePopupLineR.assetGroupType= 2;
		frameDialogBattlePopupLineR.spriteType	= 18;
		frameDialogBattlePopupLineR.renderType	= SpriteRenderModeType.AlphaBlend;
		frameDialogBattlePopupLineR.anchorType	= EasyMotion2D.SpriteRendererAnchor.TopRight;
		
		frameDialogBattlePopupEdgeTL.depth		= 8;
		frameDialogBattlePopupEdgeTL.assetFileType= AssetFileType.GameSceneUIAssets;
		frameDialogBattlePopupEdgeTL.assetGroupType= 2;
		frameDialogBattlePopupEdgeTL.spriteType	= 10;
		frameDialogBattlePopupEdgeTL.renderType	= SpriteRenderModeType.AlphaBlend;
		frameDialogBattlePopupEdgeTL.anchorType	= EasyMotion2D.SpriteRendererAnchor.TopLeft;
		
		frameDialogBattlePopupEdgeTR.depth		= 8;
		frameDialogBattlePopupEdgeTR.assetFileType= AssetFileType.GameSceneUIAssets;
		frameDialogBattlePopupEdgeTR.assetGroupType= 2;
		frameDialogBattlePopupEdgeTR.spriteType	= 11;
		frameDialogBattlePopupEdgeTR.renderType	= SpriteRenderModeType.AlphaBlend;
		frameDialogBattlePopupEdgeTR.anchorType	= EasyMotion2D.SpriteRendererAnchor.TopRight;
		
		frameDialogBattlePopupEdgeBL.depth		= 8;
		frameDialogBattlePopupEdgeBL.assetFileType= AssetFileType.GameSceneUIAssets;
		frameDialogBattlePopupEdgeBL.assetGroupType= 2;
		frameDialogBattlePopupEdgeBL.spriteType	= 8;
		frameDialogBattlePopupEdgeBL.renderType	= SpriteRenderModeType.AlphaBlend;
		frameDialogBattlePopupEdgeBL.anchorType	= EasyMotion2D.SpriteRendererAnchor.BottomLeft;
		
		frameDialogBattlePopupEdgeBR.depth		= 8;
		frameDialogBattlePopupEdgeBR.assetFileType= AssetFileType.GameSceneUIAssets;
		frameDialogBattlePopupEdgeBR.assetGroupType= 2;
		frameDialogBattlePopupEdgeBR.spriteType	= 9;
		frameDialogBattlePopupEdgeBR.renderType	= SpriteRenderModeType.AlphaBlend;
		frameDialogBattlePopupEdgeBR.anchorType	= EasyMotion2D.SpriteRendererAnchor.BottomRight;
		
		// 스피치 다이얼로그
		frameDialogSpeechBG.depth				= 49;
		frameDialogSpeechBG.assetFileType		= AssetFileType.GameSceneUIAssets;
		frameDialogSpeechBG.assetGroupType		= 2;
		frameDialogSpeechBG.spriteType			= 25;
		frameDialogSpeechBG.renderType			= SpriteRenderModeType.AlphaBlend;
		frameDialogSpeechBG.anchorType			= EasyMotion2D.SpriteRendererAnchor.BottomLeft;
		
		frameDialogSpeechLineT.depth			= 48;
		frameDialogSpeechLineT.assetFileType	= AssetFileType.GameSceneUIAssets;
		frameDialogSpeechLineT.assetGroupType	= 2;
		frameDialogSpeechLineT.spriteType		= 28;
		frameDialogSpeechLineT.renderType		= SpriteRenderModeType.AlphaBlend;
		frameDialogSpeechLineT.anchorType		= EasyMotion2D.SpriteRendererAnchor.TopLeft;
		
		frameDialogSpeechEdgeL.depth			= 47;
		frameDialogSpeechEdgeL.assetFileType	= AssetFileType.GameSceneUIAssets;
		frameDialogSpeechEdgeL.assetGroupType	= 2;
		frameDialogSpeechEdgeL.spriteType		= 26;
		frameDialogSpeechEdgeL.renderType		= SpriteRenderModeType.AlphaBlend;
		frameDialogSpeechEdgeL.anchorType		= EasyMotion2D.SpriteRendererAnchor.TopLeft;
		
		frameDialogSpeechEdgeR.depth			= 47;
		frameDialogSpeechEdgeR.assetFileType	= AssetFileType.GameSceneUIAssets;
		frameDialogSpeechEdgeR.assetGroupType	= 2;
		frameDialogSpeechEdgeR.spriteType		= 27;
		frameDialogSpeechEdgeR.renderType		= SpriteRenderModeType.AlphaBlend;
		frameDialogSpeechEdgeR.anchorType		= EasyMotion2D.SpriteRendererAnchor.TopRight;

		// 스피치 네임 태그
		frameDialogSpeechNameTagLineT.depth				= 44;
		frameDialogSpeechNameTagLineT.assetFileType		= AssetFileType.GameSceneUIAssets;
		frameDialogSpeechNameTagLineT.assetGroupType	= 2;
		frameDialogSpeechNameTagLineT.spriteType		= 28;
		frameDialogSpeechNameTagLineT.renderType		= SpriteRenderModeType.AlphaBlend;
		frameDialogSpeechNameTagLineT.anchorType		= EasyMotion2D.SpriteRendererAnchor.TopLeft;
		
		frameDialogSpeechNameTagEdgeL.depth				= 43;
		frameDialogSpeechNameTagEdgeL.assetFileType		= AssetFileType.GameSceneUIAssets;
		frameDialogSpeechNameTagEdgeL.assetGroupType	= 2;
		frameDialogSpeechNameTagEdgeL.spriteType		= 29;
		frameDialogSpeechNameTagEdgeL.renderType		= SpriteRenderModeType.AlphaBlend;
		frameDialogSpeechNameTagEdgeL.anchorType		= EasyMotion2D.SpriteRendererAnchor.TopLeft;
		
		frameDialogSpeechNameTagEdgeR.depth				= 43;
		frameDialogSpeechNameTagEdgeR.assetFileType		= AssetFileType.GameSceneUIAssets;
		frameDialogSpeechNameTagEdgeR.assetGroupType	= 2;
		frameDialogSpeechNameTagEdgeR.spriteType		= 30;
		frameDialogSpeechNameTagEdgeR.renderType		= SpriteRenderModeType.AlphaBlend;
		frameDialogSpeechNameTagEdgeR.anchorType		= EasyMotion2D.SpriteRendererAnchor.TopRight;

		//창 외곽 라인
		BDOutterDialogLineT.depth			= 54;
		BDOutterDialogLineT.assetFileType			= AssetFileType.BD_Inner_Assets;
		BDOutterDialogLineT.assetGroupType			= 5;
		BDOutterDialogLineT.spriteType			= 16;
		BDOutterDialogLineT.renderType			= SpriteRenderModeType.AlphaBlend;
		BDOutterDialogLineT.anchorType			= EasyMotion2D.SpriteRendererAnchor.TopLeft;
		
		BDOutterDialogLineB.depth			= 54;
		BDOutterDialogLineB.assetFileType			= AssetFileType.BD_Inner_Assets;
		BDOutterDialogLineB.assetGroupType			= 5;
		BDOutterDialogLineB.spriteType			= 15;
		BDOutterDialogLineB.renderType			= SpriteRenderModeType.AlphaBlend;
		BDOutterDialogLineB.anchorType			= EasyMotion2D.SpriteRendererAnchor.BottomLeft;
		
		BDOutterDialogLineL.depth			= 54;
		BDOutterDialogLineL.assetFileType			= AssetFileType.BD_Inner_Assets;
		BDOutterDialogLineL.assetGroupType			= 5;
		BDOutterDialogLineL.spriteType			= 17;
		BDOutterDialogLineL.renderType			= SpriteRenderModeType.AlphaBlend;
		BDOutterDialogLineL.anchorType			= EasyMotion2D.SpriteRendererAnchor.TopLeft;
		
		BDOutterDialogLineR.depth			= 54;
		BDOutterDialogLineR.assetFileType			= AssetFileType.BD_Inner_Assets;
		BDOutterDialogLineR.assetGroupType			= 5;
		BDOutterDialogLineR.spriteType			= 18;
		BDOutterDialogLineR.renderType			= SpriteRenderModeType.AlphaBlend;
		BDOutterDialogLineR.anchorType			= EasyMotion2D.SpriteRendererAnchor.TopRight;
		
		// LineHalf shares depth 54 and the TopLeft anchor with LineT, but it uses sprite 14
		// instead of 16.
		BDOutterDialogLineHalf.depth			= 54;
		BDOutterDialogLineHalf.assetFileType			= AssetFileType.BD_Inner_Assets;
		BDOutterDialogLineHalf.assetGroupType			= 5;
		BDOutterDialogLineHalf.spriteType			= 14;
		BDOutterDialogLineHalf.renderType			= SpriteRenderModeType.AlphaBlend;
		BDOutterDialogLineHalf.anchorType			= EasyMotion2D.SpriteRendererAnchor.TopLeft;
		
		// The joints share depth 53 with the four corners, one step below the lines at 54.
		BDOutterDialogJointL.depth			= 53;
		BDOutterDialogJointL.assetFileType			= AssetFileType.BD_Inner_Assets;
		BDOutterDialogJointL.assetGroupType			= 5;
		BDOutterDialogJointL.spriteType			= 8;
		BDOutterDialogJointL.renderType			= SpriteRenderModeType.AlphaBlend;
		BDOutterDialogJointL.anchorType			= EasyMotion2D.SpriteRendererAnchor.TopLeft;
		
		BDOutterDialogJointR.depth			= 53;
		BDOutterDialogJointR.assetFileType			= AssetFileType.BD_Inner_Assets;
		BDOutterDialogJointR.assetGroupType			= 5;
		BDOutterDialogJointR.spriteType			= 9;
		BDOutterDialogJointR.renderType			= SpriteRenderModeType.AlphaBlend;
		BDOutterDialogJointR.anchorType			= EasyMotion2D.SpriteRendererAnchor.TopRight;
		
		BDOutterDialogEdgeTL.depth			= 53;
		BDOutterDialogEdgeTL.assetFileType			= AssetFileType.BD_Inner_Assets;
		BDOutterDialogEdgeTL.assetGroupType			= 5;
		BDOutterDialogEdgeTL.spriteType			= 12;
		BDOutterDialogEdgeTL.renderType			= SpriteRenderModeType.AlphaBlend;
		BDOutterDialogEdgeTL.anchorType			= EasyMotion2D.SpriteRendererAnchor.TopLeft;
		
		BDOutterDialogEdgeTR.depth			= 53;
		BDOutterDialogEdgeTR.assetFileType			= AssetFileType.BD_Inner_Assets;
		BDOutterDialogEdgeTR.assetGroupType			= 5;
		BDOutterDialogEdgeTR.spriteType			= 13;
		BDOutterDialogEdgeTR.renderType			= SpriteRenderModeType.AlphaBlend;
		BDOutterDialogEdgeTR.anchorType			= EasyMotion2D.SpriteRendererAnchor.TopRight;
		
		BDOutterDialogEdgeBL.depth			= 53;
		BDOutterDialogEdgeBL.assetFileType			= AssetFileType.BD_Inner_Assets;
		BDOutterDialogEdgeBL.assetGroupType			= 5;
		BDOutterDialogEdgeBL.spriteType			= 10;
		BDOutterDialogEdgeBL.renderType			= SpriteRenderModeType.AlphaBlend;
		BDOutterDialogEdgeBL.anchorType			= EasyMotion2D.SpriteRendererAnchor.BottomLeft;
		
		BDOutterDialogEdgeBR.depth			= 53;
		BDOutterDialogEdgeBR.assetFileType			= AssetFileType.BD_Inner_Assets;
		BDOutterDialogEdgeBR.assetGroupType			= 5;
		BDOutterDialogEdgeBR.spriteType			= 11;
		BDOutterDialogEdgeBR.renderType			= SpriteRenderModeType.AlphaBlend;
		BDOutterDialogEdgeBR.anchorType			= EasyMotion2D.SpriteRendererAnchor.BottomRight;
		
		//창 메인 라인
		BDInnerDialogLineT.depth			= 50;
		BDInnerDialogLineT.assetFileType			= AssetFileType.BD_Inner_Assets;
		BDInnerDialogLineT.assetGroupType			= 5;
		BDInnerDialogLineT.spriteType			= 31;
		BDInnerDialogLineT.renderType			= SpriteRenderModeType.AlphaBlend;
		BDInnerDialogLineT.anchorType			= EasyMotion2D.SpriteRendererAnchor.TopLeft;
		
		BDInnerDialogLineB.depth			= 50;
		BDInnerDialogLineB.assetFileType			= AssetFileType.BD_Inner_Assets;
		BDInnerDialogLineB.assetGroupType			= 5;
		BDInnerDialogLineB.spriteType			= 30;
		BDInnerDialogLineB.renderType			= SpriteRenderModeType.AlphaBlend;
		BDInnerDialogLineB.anchorType			= EasyMotion2D.SpriteRendererAnchor.BottomLeft;
		
		BDInnerDialogLineL.depth			= 50;
		BDInnerDialogLineL.assetFileType			= AssetFileType.BD_Inner_Assets;
		BDInnerDialogLineL.assetGroupType			= 5;
		BDInnerDialogLineL.spriteType			= 32;
		BDInnerDialogLineL.renderType			= SpriteRenderModeType.AlphaBlend;
		BDInnerDialogLineL.anchorType			= EasyMotion2D.SpriteRendererAnchor.TopLeft;
		
		BDInnerDialogLineR.depth			= 50;
		BDInnerDialogLineR.assetFileType			= AssetFileType.BD_Inner_Assets;
		BDInnerDialogLineR.assetGroupType			= 5;
		BDInnerDialogLineR.spriteType			= 33;
		BDInnerDialogLineR.renderType			= SpriteRenderModeType.AlphaBlend;
		BDInnerDialogLineR.anchorType			= EasyMotion2D.SpriteRendererAnchor.TopRight;
		
		BDInnerDialogEdgeTL.depth			= 49;
		BDInnerDialogEdgeTL.assetFileType			= AssetFileType.BD_Inner_Assets;
		BDInnerDialogEdgeTL.assetGroupType			= 5;
		BDInnerDialogEdgeTL.spriteType			= 28;
		BDInnerDialogEdgeTL.renderType			= SpriteRenderModeType.AlphaBlend;
		BDInnerDialogEdgeTL.anchorType			= EasyMotion2D.SpriteRendererAnchor.TopLeft;
		
		BDInnerDialogEdgeTR.depth			= 49;
		BDInnerDialogEdgeTR.assetFileType			= AssetFileType.BD_Inner_Assets;
		BDInnerDialogEdgeTR.assetGroupType			= 5;
		BDInnerDialogEdgeTR.spriteType			= 29;
		BDInnerDialogEdgeTR.renderType			= SpriteRenderModeType.AlphaBlend;
		BDInnerDialogEdgeTR.anchorType			= EasyMotion2D.SpriteRendererAnchor.TopRight;
		
		BDInnerDialogEdgeBL.depth			= 49;
		BDInnerDialogEdgeBL.assetFileType			= AssetFileType.BD_Inner_Assets;
		BDInnerDialogEdgeBL.assetGroupType			= 5;
		BDInnerDialogEdgeBL.spriteType			= 26;
		BDInnerDialogEdgeBL.renderType			= SpriteRenderModeType.AlphaBlend;
		BDInnerDialogEdgeBL.anchorType			= EasyMotion2D.SpriteRendererAnchor.BottomLeft;
		
		BDInnerDialogEdgeBR.depth			= 49;
		BDInnerDialogEdgeBR.assetFileType			= AssetFileType.BD_Inner_Assets;
		BDInnerDialogEdgeBR.assetGroupType			= 5;
		BDInnerDialogEdgeBR.spriteType			= 27;
		BDInnerDialogEdgeBR.renderType			= SpriteRenderModeType.AlphaBlend;
		BDInnerDialogEdgeBR.anchorType			= EasyMotion2D.SpriteRendererAnchor.BottomRight;
		
		//장비창 요소
		BDTabDialogDecoBarEdgeL.depth		= 51;
		BDTabDialogDecoBarEdgeL.assetFileType			= AssetFileType.BD_Inner_Assets;
		BDTabDialogDecoBarEdgeL.assetGroupType			= 5;
		BDTabDialogDecoBarEdgeL.spriteType			= 23;
		BDTabDialogDecoBarEdgeL.renderType			= SpriteRenderModeType.AlphaBlend;
		BDTabDialogDecoBarEdgeL.anchorType			= EasyMotion2D.SpriteRendererAnchor.TopLeft;
		
		BDTabDialogDecoBarEdgeR.depth		= 51;
		BDTabDialogDecoBarEdgeR.assetFileType			= AssetFileType.BD_Inner_Assets;
		BDTabDialogDecoBarEdgeR.assetGroupType			= 5;
		BDTabDialogDecoBarEdgeR.spriteType			= 24;
		BDTabDialogDecoBarEdgeR.renderType			= SpriteRenderModeType.AlphaBlend;
		BDTabDialogDecoBarEdgeR.anchorType			= EasyMotion2D.SpriteRendererAnchor.TopRight;
		
		BDTabDialogDecoBarLine.depth		= 51;
		BDTabDialogDecoBarLine.assetFileType			= AssetFileType.BD_Inner_Assets;
		BDTabDialogDecoBarLine.assetGroupType			= 5;
		BDTabDialogDecoBarLine.spriteType			= 25;
		BDTabDialogDecoBarLine.renderType			= SpriteRenderModeType.AlphaBlend;
		BDTabDialogDecoBarLine.anchorType			= EasyMotion2D.SpriteRendererAnchor.TopLeft;
		
		// The generic tab backgrounds are anchored BottomLeft, unlike the tab icons further down,
		// which are anchored BottomCenter at depth 38.
		BDTabDialogTabLargeEnable.depth		= 46;
		BDTabDialogTabLargeEnable.assetFileType			= AssetFileType.BD_Inner_Assets;
		BDTabDialogTabLargeEnable.assetGroupType			= 6;
		BDTabDialogTabLargeEnable.spriteType			= 62;
		BDTabDialogTabLargeEnable.renderType			= SpriteRenderModeType.AlphaBlend;
		BDTabDialogTabLargeEnable.anchorType			= EasyMotion2D.SpriteRendererAnchor.BottomLeft;
		
		BDTabDialogTabLargeDisable.depth		= 46;
		BDTabDialogTabLargeDisable.assetFileType			= AssetFileType.BD_Inner_Assets;
		BDTabDialogTabLargeDisable.assetGroupType			= 6;
		BDTabDialogTabLargeDisable.spriteType			= 61;
		BDTabDialogTabLargeDisable.renderType			= SpriteRenderModeType.AlphaBlend;
		BDTabDialogTabLargeDisable.anchorType			= EasyMotion2D.SpriteRendererAnchor.BottomLeft;
		
		BDTabDialogTabSmallEnable.depth		= 46;
		BDTabDialogTabSmallEnable.assetFileType			= AssetFileType.BD_Inner_Assets;
		BDTabDialogTabSmallEnable.assetGroupType			= 6;
		BDTabDialogTabSmallEnable.spriteType			= 64;
		BDTabDialogTabSmallEnable.renderType			= SpriteRenderModeType.AlphaBlend;
		BDTabDialogTabSmallEnable.anchorType			= EasyMotion2D.SpriteRendererAnchor.BottomLeft;
		
		BDTabDialogTabSmallDisable.depth		= 46;
		BDTabDialogTabSmallDisable.assetFileType			= AssetFileType.BD_Inner_Assets;
		BDTabDialogTabSmallDisable.assetGroupType			= 6;
		BDTabDialogTabSmallDisable.spriteType			= 63;
		BDTabDialogTabSmallDisable.renderType			= SpriteRenderModeType.AlphaBlend;
		BDTabDialogTabSmallDisable.anchorType			= EasyMotion2D.SpriteRendererAnchor.BottomLeft;
		
		BDTabDialogLineTL.depth				= 47;
		BDTabDialogLineTL.assetFileType			= AssetFileType.BD_Inner_Assets;
		BDTabDialogLineTL.assetGroupType		= 5;
		BDTabDialogLineTL.spriteType			= 39;
		BDTabDialogLineTL.renderType			= SpriteRenderModeType.AlphaBlend;
		BDTabDialogLineTL.anchorType			= EasyMotion2D.SpriteRendererAnchor.TopLeft;
		
		// This entry has the same depth, group and sprite 39 as LineTL; only the TopRight anchor
		// differs.
		BDTabDialogLineTR.depth				= 47;
		BDTabDialogLineTR.assetFileType			= AssetFileType.BD_Inner_Assets;
		BDTabDialogLineTR.assetGroupType		= 5;
		BDTabDialogLineTR.spriteType			= 39;
		BDTabDialogLineTR.renderType			= SpriteRenderModeType.AlphaBlend;
		BDTabDialogLineTR.anchorType			= EasyMotion2D.SpriteRendererAnchor.TopRight;
		
		BDTabDialogLineB.depth				= 47;
		BDTabDialogLineB.assetFileType			= AssetFileType.BD_Inner_Assets;
		BDTabDialogLineB.assetGroupType		= 5;
		BDTabDialogLineB.spriteType			= 38;
		BDTabDialogLineB.renderType			= SpriteRenderModeType.AlphaBlend;
		BDTabDialogLineB.anchorType			= EasyMotion2D.SpriteRendererAnchor.BottomLeft;
		
		BDTabDialogLineL.depth				= 47;
		BDTabDialogLineL.assetFileType			= AssetFileType.BD_Inner_Assets;
		BDTabDialogLineL.assetGroupType		= 5;
		BDTabDialogLineL.spriteType			= 40;
		BDTabDialogLineL.renderType			= SpriteRenderModeType.AlphaBlend;
		BDTabDialogLineL.anchorType			= EasyMotion2D.SpriteRendererAnchor.TopLeft;
		
		BDTabDialogLineR.depth				= 47;
		BDTabDialogLineR.assetFileType			= AssetFileType.BD_Inner_Assets;
		BDTabDialogLineR.assetGroupType		= 5;
		BDTabDialogLineR.spriteType			= 41;
		BDTabDialogLineR.renderType			= SpriteRenderModeType.AlphaBlend;
		BDTabDialogLineR.anchorType			= EasyMotion2D.SpriteRendererAnchor.TopRight;
		
		BDTabDialogEdgeTL.depth				= 46;
		BDTabDialogEdgeTL.assetFileType			= AssetFileType.BD_Inner_Assets;
		BDTabDialogEdgeTL.assetGroupType		= 5;
		BDTabDialogEdgeTL.spriteType			= 36;
		BDTabDialogEdgeTL.renderType			= SpriteRenderModeType.AlphaBlend;
		BDTabDialogEdgeTL.anchorType			= EasyMotion2D.SpriteRendererAnchor.TopLeft;
		
		BDTabDialogEdgeTR.depth				= 46;
		BDTabDialogEdgeTR.assetFileType			= AssetFileType.BD_Inner_Assets;
		BDTabDialogEdgeTR.assetGroupType		= 5;
		BDTabDialogEdgeTR.spriteType			= 37;
		BDTabDialogEdgeTR.renderType			= SpriteRenderModeType.AlphaBlend;
		BDTabDialogEdgeTR.anchorType			= EasyMotion2D.SpriteRendererAnchor.TopRight;
		
		BDTabDialogEdgeBL.depth				= 46;
		BDTabDialogEdgeBL.assetFileType			= AssetFileType.BD_Inner_Assets;
		BDTabDialogEdgeBL.assetGroupType		= 5;
		BDTabDialogEdgeBL.spriteType			= 34;
		BDTabDialogEdgeBL.renderType			= SpriteRenderModeType.AlphaBlend;
		BDTabDialogEdgeBL.anchorType			= EasyMotion2D.SpriteRendererAnchor.BottomLeft;
		
		BDTabDialogEdgeBR.depth				= 46;
		BDTabDialogEdgeBR.assetFileType			= AssetFileType.BD_Inner_Assets;
		BDTabDialogEdgeBR.assetGroupType		= 5;
		BDTabDialogEdgeBR.spriteType			= 35;
		BDTabDialogEdgeBR.renderType			= SpriteRenderModeType.AlphaBlend;
		BDTabDialogEdgeBR.anchorType			= EasyMotion2D.SpriteRendererAnchor.BottomRight;
		
		// The tab icons sit at depth 38, below the tab backgrounds at 46 and the tab border pieces
		// at 46 and 47.
		BDTabDialogTabLargeBagEnable.depth			= 38;
		BDTabDialogTabLargeBagEnable.assetFileType	= AssetFileType.BD_Inner_Assets;
		BDTabDialogTabLargeBagEnable.assetGroupType	= 6;
		BDTabDialogTabLargeBagEnable.spriteType		= 50;
		BDTabDialogTabLargeBagEnable.renderType		= SpriteRenderModeType.AlphaBlend;
		BDTabDialogTabLargeBagEnable.anchorType		= EasyMotion2D.SpriteRendererAnchor.BottomCenter;
		
		BDTabDialogTabLargeBagDisable.depth			= 38;
		BDTabDialogTabLargeBagDisable.assetFileType	= AssetFileType.BD_Inner_Assets;
		BDTabDialogTabLargeBagDisable.assetGroupType= 6;
		BDTabDialogTabLargeBagDisable.spriteType	= 49;
		BDTabDialogTabLargeBagDisable.renderType	= SpriteRenderModeType.AlphaBlend;
		BDTabDialogTabLargeBagDisable.anchorType	= EasyMotion2D.SpriteRendererAnchor.BottomCenter;
		
		BDTabDialogTabLargeMercenaryEnable.depth		= 38;
		BDTabDialogTabLargeMercenaryEnable.assetFileType= AssetFileType.BD_Inner_Assets;
		BDTabDialogTabLargeMercenaryEnable.assetGroupType= 6;
		BDTabDialogTabLargeMercenaryEnable.spriteType	= 52;
		BDTabDialogTabLargeMercenaryEnable.renderType	= SpriteRenderModeType.AlphaBlend;
		BDTabDialogTabLargeMercenaryEnable.anchorType	= EasyMotion2D.SpriteRendererAnchor.BottomCenter;
		
		BDTabDialogTabLargeMercenaryDisable.depth		= 38;
		BDTabDialogTabLargeMercenaryDisable.assetFileType= AssetFileType.BD_Inner_Assets;
		BDTabDialogTabLargeMercenaryDisable.assetGroupType= 6;
		BDTabDialogTabLargeMercenaryDisable.spriteType	= 51;
		BDTabDialogTabLargeMercenaryDisable.renderType	= SpriteRenderModeType.AlphaBlend;
		BDTabDialogTabLargeMercenaryDisable.anchorType	= EasyMotion2D.SpriteRendererAnchor.BottomCenter;
		
		BDTabDialogTabSmallWeaponEnable.depth			= 38;
		BDTabDialogTabSmallWeaponEnable.assetFileType	= AssetFileType.BD_Inner_Assets;
		BDTabDialogTabSmallWeaponEnable.assetGroupType	= 6;
		BDTabDialogTabSmallWeaponEnable.spriteType		= 60;
		BDTabDialogTabSmallWeaponEnable.renderType		= SpriteRenderModeType.AlphaBlend;
		BDTabDialogTabSmallWeaponEnable.anchorType		= EasyMotion2D.SpriteRendererAnchor.BottomCenter;
		
		BDTabDialogTabSmallWeaponDisable.depth			= 38;
		BDTabDialogTabSmallWeaponDisable.assetFileType	= AssetFileType.BD_Inner_Assets;
		BDTabDialogTabSmallWeaponDisable.assetGroupType	= 6;
		BDTabDialogTabSmallWeaponDisable.spriteType		= 59;
		BDTabDialogTabSmallWeaponDisable.renderType		= SpriteRenderModeType.AlphaBlend;
		BDTabDialogTabSmallWeaponDisable.anchorType		= EasyMotion2D.SpriteRendererAnchor.BottomCenter;
		
		BDTabDialogTabSmallArmorEnable.depth			= 38;
		BDTabDialogTabSmallArmorEnable.assetFileType	= AssetFileType.BD_Inner_Assets;
		BDTabDialogTabSmallArmorEnable.assetGroupType	= 6;
		BDTabDialogTabSmallArmorEnable.spriteType		= 56;
		BDTabDialogTabSmallArmorEnable.renderType		= SpriteRenderModeType.AlphaBlend;
		BDTabDialogTabSmallArmorEnable.anchorType		= EasyMotion2D.SpriteRendererAnchor.BottomCenter;
		
		BDTabDialogTabSmallArmorDisable.depth			= 38;
		BDTabDialogTabSmallArmorDisable.assetFileType	= AssetFileType.BD_Inner_Assets;
		BDTabDialogTabSmallArmorDisable.assetGroupType	= 6;
		BDTabDialogTabSmallArmorDisable.spriteType		= 55;
		BDTabDialogTabSmallArmorDisable.renderType		= SpriteRenderModeType.AlphaBlend;
		BDTabDialogTabSmallArmorDisable.anchorType		= EasyMotion2D.SpriteRendererAnchor.BottomCenter;
		
		BDTabDialogTabSmallAccessoryEnable.depth		= 38;
		BDTabDialogTabSmallAccessoryEnable.assetFileType= AssetFileType.BD_Inner_Assets;
		BDTabDialogTabSmallAccessoryEnable.assetGroupType= 6;
		BDTabDialogTabSmallAccessoryEnable.spriteType	= 54;
		BDTabDialogTabSmallAccessoryEnable.renderType	= SpriteRenderModeType.AlphaBlend;
		BDTabDialogTabSmallAccessoryEnable.anchorType	= EasyMotion2D.SpriteRendererAnchor.BottomCenter;
		
		BDTabDialogTabSmallAccessoryDisable.depth		= 38;
		BDTabDialogTabSmallAccessoryDisable.assetFileType= AssetFileType.BD_Inner_Assets;
		BDTabDialogTabSmallAccessoryDisable.assetGroupType= 6;
		BDTabDialogTabSmallAccessoryDisable.spriteType	= 53;
		BDTabDialogTabSmallAccessoryDisable.renderType	= SpriteRenderModeType.AlphaBlend;
		BDTabDialogTabSmallAccessoryDisable.anchorType	= EasyMotion2D.SpriteRendererAnchor.BottomCenter;
		
		BDTabDialogTabSmallBagEnable.depth				= 38;
		BDTabDialogTabSmallBagEnable.assetFileType		= AssetFileType.BD_Inner_Assets;
		BDTabDialogTabSmallBagEnable.assetGroupType		= 6;
		BDTabDialogTabSmallBagEnable.spriteType			= 58;
		BDTabDialogTabSmallBagEnable.renderType			= SpriteRenderModeType.AlphaBlend;
		BDTabDialogTabSmallBagEnable.anchorType			= EasyMotion2D.SpriteRendererAnchor.BottomCenter;
		
		BDTabDialogTabSmallBagDisable.depth				= 38;
		BDTabDialogTabSmallBagDisable.assetFileType		= AssetFileType.BD_Inner_Assets;
		BDTabDialogTabSmallBagDisable.assetGroupType	= 6;
		BDTabDialogTabSmallBagDisable.spriteType		= 57;
		BDTabDialogTabSmallBagDisable.renderType		= SpriteRenderModeType.AlphaBlend;
		BDTabDialogTabSmallBagDisable.anchorType		= EasyMotion2D.SpriteRendererAnchor.BottomCenter;
		
		BDCharSlotFrame.depth				= 37;
		BDCharSlotFrame.assetFileType		= AssetFileType.BD_Inner_Assets;
		BDCharSlotFrame.assetGroupType		= 6;
		BDCharSlotFrame.spriteType			= 44;
		BDCharSlotFrame.renderType			= SpriteRenderModeType.AlphaBlend;
		BDCharSlotFrame.anchorType			= EasyMotion2D.SpriteRendererAnchor.Center;
		
		// The slot background's depth of 39 is two above the frame's 37. The item slot backgrounds
		// below keep the same gap.
		BDCharSlotBG.depth					= 39;
		BDCharSlotBG.assetFileType			= AssetFileType.BD_Inner_Assets;
		BDCharSlotBG.assetGroupType			= 6;
		BDCharSlotBG.spriteType				= 40;
		BDCharSlotBG.renderType				= SpriteRenderModeType.AlphaBlend;
		BDCharSlotBG.anchorType				= EasyMotion2D.SpriteRendererAnchor.Center;
		
		// The slot corners number from the bottom: BL is 0, BR is 1, TL is 2 and TR is 3. Their
		// sides follow the order B 4, T 5, L 6, R 7.
		BDCharSlotFrameEdgeTL.depth			= 49;
		BDCharSlotFrameEdgeTL.assetFileType	= AssetFileType.BD_Inner_Assets;
		BDCharSlotFrameEdgeTL.assetGroupType= 5;
		BDCharSlotFrameEdgeTL.spriteType	= 2;
		BDCharSlotFrameEdgeTL.renderType	= SpriteRenderModeType.AlphaBlend;
		BDCharSlotFrameEdgeTL.anchorType	= EasyMotion2D.SpriteRendererAnchor.TopLeft;
		
		BDCharSlotFrameEdgeTR.depth			= 49;
		BDCharSlotFrameEdgeTR.assetFileType	= AssetFileType.BD_Inner_Assets;
		BDCharSlotFrameEdgeTR.assetGroupType= 5;
		BDCharSlotFrameEdgeTR.spriteType	= 3;
		BDCharSlotFrameEdgeTR.renderType	= SpriteRenderModeType.AlphaBlend;
		BDCharSlotFrameEdgeTR.anchorType	= EasyMotion2D.SpriteRendererAnchor.TopRight;
		
		BDCharSlotFrameEdgeBL.depth			= 49;
		BDCharSlotFrameEdgeBL.assetFileType	= AssetFileType.BD_Inner_Assets;
		BDCharSlotFrameEdgeBL.assetGroupType= 5;
		BDCharSlotFrameEdgeBL.spriteType	= 0;
		BDCharSlotFrameEdgeBL.renderType	= SpriteRenderModeType.AlphaBlend;
		BDCharSlotFrameEdgeBL.anchorType	= EasyMotion2D.SpriteRendererAnchor.BottomLeft;
		
		BDCharSlotFrameEdgeBR.depth			= 49;
		BDCharSlotFrameEdgeBR.assetFileType	= AssetFileType.BD_Inner_Assets;
		BDCharSlotFrameEdgeBR.assetGroupType= 5;
		BDCharSlotFrameEdgeBR.spriteType	= 1;
		BDCharSlotFrameEdgeBR.renderType	= SpriteRenderModeType.AlphaBlend;
		BDCharSlotFrameEdgeBR.anchorType	= EasyMotion2D.SpriteRendererAnchor.BottomRight;
		
		// The slot lines sit one step above the slot corners (50 against 49). These are the same
		// line and corner depths as the Inner dialog set.
		BDCharSlotFrameLineT.depth			= 50;
		BDCharSlotFrameLineT.assetFileType	= AssetFileType.BD_Inner_Assets;
		BDCharSlotFrameLineT.assetGroupType	= 5;
		BDCharSlotFrameLineT.spriteType		= 5;
		BDCharSlotFrameLineT.renderType		= SpriteRenderModeType.AlphaBlend;
		BDCharSlotFrameLineT.anchorType		= EasyMotion2D.SpriteRendererAnchor.TopLeft;
		
		BDCharSlotFrameLineB.depth			= 50;
		BDCharSlotFrameLineB.assetFileType	= AssetFileType.BD_Inner_Assets;
		BDCharSlotFrameLineB.assetGroupType	= 5;
		BDCharSlotFrameLineB.spriteType		= 4;
		BDCharSlotFrameLineB.renderType		= SpriteRenderModeType.AlphaBlend;
		BDCharSlotFrameLineB.anchorType		= EasyMotion2D.SpriteRendererAnchor.BottomLeft;
		
		BDCharSlotFrameLineL.depth			= 50;
		BDCharSlotFrameLineL.assetFileType	= AssetFileType.BD_Inner_Assets;
		BDCharSlotFrameLineL.assetGroupType	= 5;
		BDCharSlotFrameLineL.spriteType		= 6;
		BDCharSlotFrameLineL.renderType		= SpriteRenderModeType.AlphaBlend;
		BDCharSlotFrameLineL.anchorType		= EasyMotion2D.SpriteRendererAnchor.TopLeft;
		
		BDCharSlotFrameLineR.depth			= 50;
		BDCharSlotFrameLineR.assetFileType	= AssetFileType.BD_Inner_Assets;
		BDCharSlotFrameLineR.assetGroupType	= 5;
		BDCharSlotFrameLineR.spriteType		= 7;
		BDCharSlotFrameLineR.renderType		= SpriteRenderModeType.AlphaBlend;
		BDCharSlotFrameLineR.anchorType		= EasyMotion2D.SpriteRendererAnchor.TopRight;
		
		BDMercenaryNameUnderbar.depth		= 37;
		BDMercenaryNameUnderbar.assetFileType	= AssetFileType.BD_Inner_Assets;
		BDMercenaryNameUnderbar.assetGroupType= 6;
		BDMercenaryNameUnderbar.spriteType	= 34;
		BDMercenaryNameUnderbar.renderType	= SpriteRenderModeType.AlphaBlend;
		BDMercenaryNameUnderbar.anchorType	= EasyMotion2D.SpriteRendererAnchor.Center;
		
		BDItemSlotFrame.depth				= 37;
		BDItemSlotFrame.assetFileType		= AssetFileType.BD_Inner_Assets;
		BDItemSlotFrame.assetGroupType		= 6;
		BDItemSlotFrame.spriteType			= 43;
		BDItemSlotFrame.renderType			= SpriteRenderModeType.AlphaBlend;
		BDItemSlotFrame.anchorType			= EasyMotion2D.SpriteRendererAnchor.Center;
		
		// The four item slot background entries share depth 39 and a Center anchor with
		// BDCharSlotBG, so the slot kinds differ only by sprite index.
		BDItemSlotBGWeapon.depth			= 39;
		BDItemSlotBGWeapon.assetFileType	= AssetFileType.BD_Inner_Assets;
		BDItemSlotBGWeapon.assetGroupType	= 6;
		BDItemSlotBGWeapon.spriteType		= 42;
		BDItemSlotBGWeapon.renderType		= SpriteRenderModeType.AlphaBlend;
		BDItemSlotBGWeapon.anchorType		= EasyMotion2D.SpriteRendererAnchor.Center;
		
		BDItemSlotBGArmor.depth				= 39;
		BDItemSlotBGArmor.assetFileType		= AssetFileType.BD_Inner_Assets;
		BDItemSlotBGArmor.assetGroupType	= 6;
		BDItemSlotBGArmor.spriteType		= 39;
		BDItemSlotBGArmor.renderType		= SpriteRenderModeType.AlphaBlend;
		BDItemSlotBGArmor.anchorType		= EasyMotion2D.SpriteRendererAnchor.Center;
		
		BDItemSlotBGAcc_0.depth				= 39;
		BDItemSlotBGAcc_0.assetFileType		= AssetFileType.BD_Inner_Assets;
		BDItemSlotBGAcc_0.assetGroupType	= 6;
		BDItemSlotBGAcc_0.spriteType		= 36;
		BDItemSlotBGAcc_0.renderType		= SpriteRenderModeType.AlphaBlend;
		BDItemSlotBGAcc_0.anchorType		= EasyMotion2D.SpriteRendererAnchor.Center;
		
		BDItemSlotBGAcc_1.depth				= 39;
		BDItemSlotBGAcc_1.assetFileType		= AssetFileType.BD_Inner_Assets;
		BDItemSlotBGAcc_1.assetGroupType	= 6;
		BDItemSlotBGAcc_1.spriteType		= 37;
		BDItemSlotBGAcc_1.renderType		= SpriteRenderModeType.AlphaBlend;
		BDItemSlotBGAcc_1.anchorType		= EasyMotion2D.SpriteRendererAnchor.Center;
		
		BDItemSlotBGAcc_2.depth				= 39;
		BDItemSlotBGAcc_2.assetFileType		= AssetFileType.BD_Inner_Assets;
		BDItemSlotBGAcc_2.assetGroupType	= 6;
		BDItemSlotBGAcc_2.spriteType		= 38;
		BDItemSlotBGAcc_2.renderType		= SpriteRenderModeType.AlphaBlend;
		BDItemSlotBGAcc_2.anchorType		= EasyMotion2D.SpriteRendererAnchor.Center;
		
		// At depth 2, the wing pieces have a lower depth value than anything else in the table,
		// including the confirm dialog corners at 7.
		BDPopUpWing.depth					= 2;
		BDPopUpWing.assetFileType			= AssetFileType.BD_Inner_Assets;
		BDPopUpWing.assetGroupType			= 6;
		BDPopUpWing.spriteType				= 32;
		BDPopUpWing.renderType				= SpriteRenderModeType.AlphaBlend;
		BDPopUpWing.anchorType				= EasyMotion2D.SpriteRendererAnchor.TopLeft;
		
		BDPopUpWingLine.depth				= 2;
		BDPopUpWingLine.assetFileType		= AssetFileType.BD_Inner_Assets;
		BDPopUpWingLine.assetGroupType		= 6;
		BDPopUpWingLine.spriteType			= 33;
		BDPopUpWingLine.renderType			= SpriteRenderModeType.AlphaBlend;
		BDPopUpWingLine.anchorType			= EasyMotion2D.SpriteRendererAnchor.Center;
		
		// The short arrows use sprites 0 and 1, and the wide arrows use 2 and 3. In each pair the
		// Normal entry takes the even index and depth 44.
		BDArrowShortNormal.depth			= 44;
		BDArrowShortNormal.assetFileType	= AssetFileType.BD_Inner_Assets;
		BDArrowShortNormal.assetGroupType	= 6;
		BDArrowShortNormal.spriteType		= 0;
		BDArrowShortNormal.renderType		= SpriteRenderModeType.AlphaBlend;
		BDArrowShortNormal.anchorType		= EasyMotion2D.SpriteRendererAnchor.Center;
		
		BDArrowShortSelect.depth			= 43;
		BDArrowShortSelect.assetFileType	= AssetFileType.BD_Inner_Assets;
		BDArrowShortSelect.assetGroupType	= 6;
		BDArrowShortSelect.spriteType		= 1;
		BDArrowShortSelect.renderType		= SpriteRenderModeType.AlphaBlend;
		BDArrowShortSelect.anchorType		= EasyMotion2D.SpriteRendererAnchor.Center;
		
		BDArrowWideNormal.depth				= 44;
		BDArrowWideNormal.assetFileType		= AssetFileType.BD_Inner_Assets;
		BDArrowWideNormal.assetGroupType	= 6;
		BDArrowWideNormal.spriteType		= 2;
		BDArrowWideNormal.renderType		= SpriteRenderModeType.AlphaBlend;
		BDArrowWideNormal.anchorType		= EasyMotion2D.SpriteRendererAnchor.Center;
		
		BDArrowWideSelect.depth				= 43;
		BDArrowWideSelect.assetFileType		= AssetFileType.BD_Inner_Assets;
		BDArrowWideSelect.assetGroupType	= 6;
		BDArrowWideSelect.spriteType		= 3;
		BDArrowWideSelect.renderType		= SpriteRenderModeType.AlphaBlend;
		BDArrowWideSelect.anchorType		= EasyMotion2D.SpriteRendererAnchor.Center;
		
		BDPageBg.depth						= 43;
		BDPageBg.assetFileType				= AssetFileType.BD_Inner_Assets;
		BDPageBg.assetGroupType				= 6;
		BDPageBg.spriteType					= 8;
		BDPageBg.renderType					= SpriteRenderModeType.AlphaBlend;
		BDPageBg.anchorType					= EasyMotion2D.SpriteRendererAnchor.Center;
		
		// StreetNewEvent takes sprite 27 of group 6, the same index as StageSelectSpeechLineT's
		// neighbour in group 2. Even so, the file and group here are different.
		StreetNewEvent.depth				= 75;
		StreetNewEvent.assetFileType		= AssetFileType.BD_Inner_Assets;
		StreetNewEvent.assetGroupType		= 6;
		StreetNewEvent.spriteType			= 27;
		StreetNewEvent.renderType			= SpriteRenderModeType.AlphaBlend;
		StreetNewEvent.anchorType			= EasyMotion2D.SpriteRendererAnchor.BottomCenter;
		
		// The gold icon uses sprite 24 of group 6. The icon blocks that follow change only that
		// index, from the value here to 28, 17, 22 and 25.
		goldIconData.depth					= 38;
		goldIconData.assetFileType			= AssetFileType.BD_Inner_Assets;
		goldIconData.assetGroupType			= 6;
		goldIconData.spriteType				= 24;
		goldIconData.renderType				= SpriteRenderModeType.AlphaBlend;
		goldIconData.anchorType				= EasyMotion2D.SpriteRendererAnchor.Center;
		
		sefirahIconData.depth				= 38;
		sefirahIconData.assetFileType		= AssetFileType.BD_Inner_Assets;
		sefirahIconData.assetGroupType		= 6;
		sefirahIconData.spriteType			= 28;
		sefirahIconData.renderType			= SpriteRenderModeType.AlphaBlend;
		sefirahIconData.anchorType			= EasyMotion2D.SpriteRendererAnchor.Center;
		
		atkIconData.depth					= 38;
		atkIconData.assetFileType			= AssetFileType.BD_Inner_Assets;
		atkIconData.assetGroupType			= 6;
		atkIconData.spriteType				= 17;
		atkIconData.renderType				= SpriteRenderModeType.AlphaBlend;
		atkIconData.anchorType				= EasyMotion2D.SpriteRendererAnchor.Center;
		
		defIconData.depth					= 38;
		defIconData.assetFileType			= AssetFileType.BD_Inner_Assets;
		defIconData.assetGroupType			= 6;
		defIconData.spriteType				= 22;
		defIconData.renderType				= SpriteRenderModeType.AlphaBlend;
		defIconData.anchorType				= EasyMotion2D.SpriteRendererAnchor.Center;
		
		hpIconData.depth					= 38;
		hpIconData.assetFileType			= AssetFileType.BD_Inner_Assets;
		hpIconData.assetGroupType			= 6;
		hpIconData.spriteType				= 25;
		hpIconData.renderType				= SpriteRenderModeType.AlphaBlend;
		hpIconData.anchorType				= EasyMotion2D.SpriteRendererAnchor.Center;
		
		// The confirm button pair uses sprites 6 and 7, and the red button pair uses 10 and 11.
		// Each keeps the Normal at depth 44 and the Select at 43.
		BDConfirmButtonNormal.depth			= 44;
		BDConfirmButtonNormal.assetFileType	= AssetFileType.BD_Inner_Assets;
		BDConfirmButtonNormal.assetGroupType= 6;
		BDConfirmButtonNormal.spriteType	= 6;
		BDConfirmButtonNormal.renderType	= SpriteRenderModeType.AlphaBlend;
		BDConfirmButtonNormal.anchorType	= EasyMotion2D.SpriteRendererAnchor.Center;
		
		BDConfirmButtonSelect.depth			= 43;
		BDConfirmButtonSelect.assetFileType	= AssetFileType.BD_Inner_Assets;
		BDConfirmButtonSelect.assetGroupType= 6;
		BDConfirmButtonSelect.spriteType	= 7;
		BDConfirmButtonSelect.renderType	= SpriteRenderModeType.AlphaBlend;
		BDConfirmButtonSelect.anchorType	= EasyMotion2D.SpriteRendererAnchor.Center;
		
		BDRedButtonNormal.depth				= 44;
		BDRedButtonNormal.assetFileType		= AssetFileType.BD_Inner_Assets;
		BDRedButtonNormal.assetGroupType	= 6;
		BDRedButtonNormal.spriteType		= 10;
		BDRedButtonNormal.renderType		= SpriteRenderModeType.AlphaBlend;
		BDRedButtonNormal.anchorType		= EasyMotion2D.SpriteRendererAnchor.TopCenter;
		
		BDRedButtonSelect.depth				= 43;
		BDRedButtonSelect.assetFileType		= AssetFileType.BD_Inner_Assets;
		BDRedButtonSelect.assetGroupType	= 6;
		BDRedButtonSelect.spriteType		= 11;
		BDRedButtonSelect.renderType		= SpriteRenderModeType.AlphaBlend;
		BDRedButtonSelect.anchorType		= EasyMotion2D.SpriteRendererAnchor.TopCenter;
		
		// 뉴 팝업 테스트
		dialogTitleLargeLine.depth					= 47;
		dialogTitleLargeLine.assetFileType			= AssetFileType.BD_Inner_Assets;
		dialogTitleLargeLine.assetGroupType			= 5;
		dialogTitleLargeLine.spriteType				= 20;
		dialogTitleLargeLine.renderType				= SpriteRenderModeType.AlphaBlend;
		dialogTitleLargeLine.anchorType				= EasyMotion2D.SpriteRendererAnchor.TopCenter;
		
		dialogTitleLargeEdgeL.depth					= 46;
		dialogTitleLargeEdgeL.assetFileType			= AssetFileType.BD_Inner_Assets;
		dialogTitleLargeEdgeL.assetGroupType		= 5;
		dialogTitleLargeEdgeL.spriteType			= 21;
		dialogTitleLargeEdgeL.renderType			= SpriteRenderModeType.AlphaBlend;
		dialogTitleLargeEdgeL.anchorType			= EasyMotion2D.SpriteRendererAnchor.TopLeft;
		
		dialogTitleLargeEdgeR.depth					= 46;
		dialogTitleLargeEdgeR.assetFileType			= AssetFileType.BD_Inner_Assets;
		dialogTitleLargeEdgeR.assetGroupType		= 5;
		dialogTitleLargeEdgeR.spriteType			= 22;
		dialogTitleLargeEdgeR.renderType			= SpriteRenderModeType.AlphaBlend;
		dialogTitleLargeEdgeR.anchorType			= EasyMotion2D.SpriteRendererAnchor.TopRight;
		
		// 스테이지 셀렉트 대화 배경
		StageSelectSpeechBG.depth					= 23;
		StageSelectSpeechBG.assetFileType			= AssetFileType.GameSceneUIAssets;
		StageSelectSpeechBG.assetGroupType			= 2;
		StageSelectSpeechBG.spriteType				= 25;
		StageSelectSpeechBG.renderType				= SpriteRenderModeType.AlphaBlend;
		StageSelectSpeechBG.anchorType				= EasyMotion2D.SpriteRendererAnchor.BottomLeft;

		// This block is identical in all six values to frameDialogSpeechNameTagLineT. The two edge
		// blocks below match the name tag edges in the same way.
		StageSelectSpeechLineT.depth				= 44;
		StageSelectSpeechLineT.assetFileType		= AssetFileType.GameSceneUIAssets;
		StageSelectSpeechLineT.assetGroupType		= 2;
		StageSelectSpeechLineT.spriteType			= 28;
		StageSelectSpeechLineT.renderType			= SpriteRenderModeType.AlphaBlend;
		StageSelectSpeechLineT.anchorType			= EasyMotion2D.SpriteRendererAnchor.TopLeft;
		
		
		StageSelectSpeechEdgeL.depth				= 43;
		StageSelectSpeechEdgeL.assetFileType		= AssetFileType.GameSceneUIAssets;
		StageSelectSpeechEdgeL.assetGroupType		= 2;
		StageSelectSpeechEdgeL.spriteType			= 29;
		StageSelectSpeechEdgeL.renderType			= SpriteRenderModeType.AlphaBlend;
		StageSelectSpeechEdgeL.anchorType			= EasyMotion2D.SpriteRendererAnchor.TopLeft;
		
		StageSelectSpeechEdgeR.depth				= 43;
		StageSelectSpeechEdgeR.assetFileType		= AssetFileType.GameSceneUIAssets;
		StageSelectSpeechEdgeR.assetGroupType		= 2;
		StageSelectSpeechEdgeR.spriteType			= 30;
		StageSelectSpeechEdgeR.renderType			= SpriteRenderModeType.AlphaBlend;
		StageSelectSpeechEdgeR.anchorType			= EasyMotion2D.SpriteRendererAnchor.TopRight;
	}
#endregion
}
