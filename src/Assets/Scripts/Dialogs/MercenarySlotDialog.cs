/*
 * Lays out a mercenary slot panel inside a FrameDialog of type MercenarySlotDialog: the base
 * constructor draws the outer frame and background, then a private Init adds the inner content.
 * From top to bottom it places a row of four character slots, a framed top area, a full-width
 * divider with joints, and a framed lower area holding an "Equipments" row and a "Skills" row of
 * five slots each. Every position is derived from the rect size and a few fixed paddings, in local
 * coordinates whose origin is the frame's bottom-left corner.
 */
using UnityEngine;

public class MercenarySlotDialog : FrameDialog 
{
	/// <summary>
	/// The base constructor runs first and centres the dialog. Init(rect) resolves to the private
	/// one-argument overload, which then repositions the dialog and adds the inner sprites on top
	/// of the frame already built.
	/// </summary>
	public MercenarySlotDialog(Rect rect) : base(FrameType.MercenarySlotDialog, rect, Values.TOWN_INNER_BD_BG_COLOR)
	{
		Init(rect);
	}

	/// <summary>
	/// Also declared with new, so it runs only when called through a MercenarySlotDialog reference;
	/// it adds nothing to the base release.
	/// </summary>
	public new void ReleaseSelf()
	{
		base.ReleaseSelf();
	}

	private void Init(Rect rect)
	{
		_selfTransform.name = "MercenarySlotDialog";
		
		// Replaces the centred position set by FrameDialog with the rect's own x and y and a z of
		// 1.0.
		_selfTransform.localPosition = new Vector3(rect.x, rect.y, 1.0f);
		
		// dataCount sets the number of character slots. itemSlotCount sizes both data arrays and
		// both slot rows, so raising it leaves the new array entries unset unless matching
		// assignments are added.
		int dataCount = 4;
		
		int itemSlotCount = 5;
		float itemSlotWidth = 128.0f;
		float itemSlotHeight = 100.0f;
		CRSpriteData[] itemData = new CRSpriteData[itemSlotCount];
		itemData[0] = UISettingValues.BDItemSlotBGWeapon;
		itemData[1] = UISettingValues.BDItemSlotBGArmor;
		itemData[2] = UISettingValues.BDItemSlotBGAcc_0;
		itemData[3] = UISettingValues.BDItemSlotBGAcc_1;
		itemData[4] = UISettingValues.BDItemSlotBGAcc_2;
		// The skill row uses the same five background sprites as the item row, in the same order.
		CRSpriteData[] skillData = new CRSpriteData[itemSlotCount];
		skillData[0] = UISettingValues.BDItemSlotBGWeapon;
		skillData[1] = UISettingValues.BDItemSlotBGArmor;
		skillData[2] = UISettingValues.BDItemSlotBGAcc_0;
		skillData[3] = UISettingValues.BDItemSlotBGAcc_1;
		skillData[4] = UISettingValues.BDItemSlotBGAcc_2;
		
		
		float innerDialogPadding = 16.0f;
		float innerDialogRightPadding = 10.0f;
		// innerDialogLeftPadding is 16 + 10 = 26; innerContentOffset (4) is both the gap between
		// character slots and the divisor that turns line lengths into scales.
		float innerDialogLeftPadding = innerDialogPadding + innerDialogRightPadding;
		float innerContentOffset = 4.0f;
		
		
		
		
		// Character slots share one y, height - 64 - 26 = height - 90, and step 132 apart in x:
		// 90, 222, 354, 486.
		float charSlotBottomY = rect.height - itemSlotWidth / 2.0f - innerDialogLeftPadding;
		for(int n=0; n<dataCount; ++n)
		{
			float charSlotX = innerDialogLeftPadding + itemSlotWidth / 2.0f + (itemSlotWidth + innerContentOffset) * n;

			CRSprite SlotFrame = new CRSprite(
				new Vector3(charSlotX, charSlotBottomY, 0.0f),
				UISettingValues.BDCharSlotFrame,
				"Entry_" + n.ToString() + "_Frame", _selfTransform);
			
			AddImage(SlotFrame.render);
			
			CRSprite SlotBG = new CRSprite(
				new Vector3(charSlotX, charSlotBottomY, 0.0f),
				UISettingValues.BDCharSlotBG,
				"Entry_" + n.ToString() + "_BG", _selfTransform);
			
			AddImage(SlotBG.render);
		}
		
		// The top inner frame's bottom is height - (128 + 16 + 20) = height - 164; the divider and
		// the lower frame are placed from this value.
		float innerTopDialogBottom = rect.height - (itemSlotWidth + innerDialogPadding + innerDialogRightPadding * 2.0f);
		
		CRSprite innerTopEdgeTL = new CRSprite(
			new Vector3(innerDialogPadding, rect.height - innerDialogPadding, 0.0f),
			UISettingValues.BDCharSlotFrameEdgeTL,
			"topInnerFrameEdgeTL", _selfTransform);
		AddImage(innerTopEdgeTL.render);
		
		CRSprite innerTopEdgeTR = new CRSprite(
			new Vector3(rect.width - innerDialogPadding, rect.height - innerDialogPadding, 0.0f),
			UISettingValues.BDCharSlotFrameEdgeTR,
			"topInnerFrameEdgeTR", _selfTransform);
		AddImage(innerTopEdgeTR.render);
		
		CRSprite innerTopEdgeBL = new CRSprite(
			new Vector3(innerDialogPadding, innerTopDialogBottom, 0.0f),
			UISettingValues.BDCharSlotFrameEdgeBL,
			"topInnerFrameEdgeBL", _selfTransform);
		AddImage(innerTopEdgeBL.render);
		
		CRSprite innerTopEdgeBR = new CRSprite(
			new Vector3(rect.width  - innerDialogPadding, innerTopDialogBottom, 0.0f),
			UISettingValues.BDCharSlotFrameEdgeBR,
			"topInnerFrameEdgeBR", _selfTransform);
		AddImage(innerTopEdgeBR.render);
		
		// Horizontal inner lines span width - 36, so a 600-wide rect gives 564 and an x scale of
		// 141; the lower frame reuses this value because both frames have the same width.
		float innerTopHorScale = rect.width - (innerDialogPadding + innerDialogRightPadding * 2.0f);
		
		CRSprite innerTopLineT = new CRSprite(
			new Vector3(innerDialogPadding, rect.height - innerDialogPadding, 0.0f),
			UISettingValues.BDCharSlotFrameLineT,
			"topInnerFrameLineT", _selfTransform);
		Vector3 innerTopLineT_Scale = innerTopLineT.selfTransform.localScale;
		innerTopLineT_Scale.x = innerTopHorScale / innerContentOffset;
		innerTopLineT.selfTransform.localScale = innerTopLineT_Scale;
		AddImage(innerTopLineT.render);
		
		CRSprite innerTopLineB = new CRSprite(
			new Vector3(innerDialogPadding, innerTopDialogBottom, 0.0f),
			UISettingValues.BDCharSlotFrameLineB,
			"topInnerFrameLineB", _selfTransform);
		innerTopLineT_Scale = innerTopLineB.selfTransform.localScale;
		innerTopLineT_Scale.x = innerTopHorScale / innerContentOffset;
		innerTopLineB.selfTransform.localScale = innerTopLineT_Scale;
		AddImage(innerTopLineB.render);
		
		// The top frame's vertical lines start 10 above its bottom and are scaled to the slot
		// width, 128 / 4 = 32.
		CRSprite innerTopLineL = new CRSprite(
			new Vector3(innerDialogPadding, innerTopDialogBottom + innerDialogRightPadding, 0.0f),
			UISettingValues.BDCharSlotFrameLineL,
			"topInnerFrameLineL", _selfTransform);
		innerTopLineT_Scale = innerTopLineL.selfTransform.localScale;
		innerTopLineT_Scale.y = itemSlotWidth / innerContentOffset;
		innerTopLineL.selfTransform.localScale = innerTopLineT_Scale;
		AddImage(innerTopLineL.render);
		
		CRSprite innerTopLineR = new CRSprite(
			new Vector3(rect.width - innerDialogPadding, innerTopDialogBottom + innerDialogRightPadding, 0.0f),
			UISettingValues.BDCharSlotFrameLineR,
			"topInnerFrameLineR", _selfTransform);
		innerTopLineT_Scale = innerTopLineR.selfTransform.localScale;
		innerTopLineT_Scale.y = itemSlotWidth / innerContentOffset;
		innerTopLineR.selfTransform.localScale = innerTopLineT_Scale;
		AddImage(innerTopLineR.render);
		
		

		
		// The divider runs across the full outer width at the top frame's bottom, with joint
		// sprites at x 0 and x rect.width and the line scaled by rect.width / 4.
		CRSprite innerMiddleLineJointL = new CRSprite(
			new Vector3(0.0f, innerTopDialogBottom, 0.0f),
			UISettingValues.BDOutterDialogJointL,
			"MiddleLineJointL", _selfTransform);
		AddImage(innerMiddleLineJointL.render);
		
		CRSprite innerMiddleLineJointR = new CRSprite(
			new Vector3(rect.width, innerTopDialogBottom, 0.0f),
			UISettingValues.BDOutterDialogJointR,
			"MiddleLineJointR", _selfTransform);
		AddImage(innerMiddleLineJointR.render);
		
		CRSprite innerMiddleLine = new CRSprite(
			new Vector3(0.0f, innerTopDialogBottom, 0.0f),
			UISettingValues.BDOutterDialogLineHalf,
			"MiddleLine", _selfTransform);
		Vector3 innerMiddleLine_Scale = innerMiddleLine.selfTransform.localScale;
		innerMiddleLine_Scale.x = rect.width / innerContentOffset;
		innerMiddleLine.selfTransform.localScale = innerMiddleLine_Scale;
		AddImage(innerMiddleLine.render);
		
		
		// The lower frame starts 16 below the divider, at height - 180, and reaches down to y 16.
		float middleDialogTopY = innerTopDialogBottom - innerDialogPadding;
		
		CRSprite innerBottomTopEdgeTL = new CRSprite(
			new Vector3(innerDialogPadding, middleDialogTopY, 0.0f),
			UISettingValues.BDCharSlotFrameEdgeTL,
			"bottomInnerFrameEdgeTL", _selfTransform);
		AddImage(innerBottomTopEdgeTL.render);
		
		CRSprite innerBottomTopEdgeTR = new CRSprite(
			new Vector3(rect.width - innerDialogPadding, middleDialogTopY, 0.0f),
			UISettingValues.BDCharSlotFrameEdgeTR,
			"bottomInnerFrameEdgeTR", _selfTransform);
		AddImage(innerBottomTopEdgeTR.render);
		
		CRSprite innerBottomTopEdgeBL = new CRSprite(
			new Vector3(innerDialogPadding, innerDialogPadding, 0.0f),
			UISettingValues.BDCharSlotFrameEdgeBL,
			"bottomInnerFrameEdgeBL", _selfTransform);
		AddImage(innerBottomTopEdgeBL.render);
		
		CRSprite innerBottomTopEdgeBR = new CRSprite(
			new Vector3(rect.width  - innerDialogPadding, innerDialogPadding, 0.0f),
			UISettingValues.BDCharSlotFrameEdgeBR,
			"bottomInnerFrameEdgeBR", _selfTransform);
		AddImage(innerBottomTopEdgeBR.render);
		
		// The lower vertical lines cover height - 216 (middleDialogTopY minus 16 and 20), starting
		// at y 26, so a 500-high rect gives scale 284 / 4 = 71.
		float innerBottomHorScale = middleDialogTopY - innerDialogPadding - innerDialogRightPadding * 2.0f;
		
		CRSprite innerBottomTopLineT = new CRSprite(
			new Vector3(innerDialogPadding, middleDialogTopY, 0.0f),
			UISettingValues.BDCharSlotFrameLineT,
			"bottomInnerFrameLineT", _selfTransform);
		Vector3 innerBottomTopLineT_Scale = innerBottomTopLineT.selfTransform.localScale;
		innerBottomTopLineT_Scale.x = innerTopHorScale / innerContentOffset;
		innerBottomTopLineT.selfTransform.localScale = innerBottomTopLineT_Scale;
		AddImage(innerBottomTopLineT.render);
		
		CRSprite innerBottomTopLineB = new CRSprite(
			new Vector3(innerDialogPadding, innerDialogPadding, 0.0f),
			UISettingValues.BDCharSlotFrameLineB,
			"bottomInnerFrameLineB", _selfTransform);
		innerBottomTopLineT_Scale = innerBottomTopLineB.selfTransform.localScale;
		innerBottomTopLineT_Scale.x = innerTopHorScale / innerContentOffset;
		innerBottomTopLineB.selfTransform.localScale = innerBottomTopLineT_Scale;
		AddImage(innerBottomTopLineB.render);
		
		CRSprite innerBottomTopLineL = new CRSprite(
			new Vector3(innerDialogPadding, innerDialogPadding + innerDialogRightPadding, 0.0f),
			UISettingValues.BDCharSlotFrameLineL,
			"bottomInnerFrameLineL", _selfTransform);
		innerBottomTopLineT_Scale = innerBottomTopLineL.selfTransform.localScale;
		innerBottomTopLineT_Scale.y = innerBottomHorScale / innerContentOffset;
		innerBottomTopLineL.selfTransform.localScale = innerBottomTopLineT_Scale;
		AddImage(innerBottomTopLineL.render);
		
		CRSprite innerBottomTopLineR = new CRSprite(
			new Vector3(rect.width - innerDialogPadding, innerDialogPadding + innerDialogRightPadding, 0.0f),
			UISettingValues.BDCharSlotFrameLineR,
			"bottomInnerFrameLineR", _selfTransform);
		innerBottomTopLineT_Scale = innerBottomTopLineR.selfTransform.localScale;
		innerBottomTopLineT_Scale.y = innerBottomHorScale / innerContentOffset;
		innerBottomTopLineR.selfTransform.localScale = innerBottomTopLineT_Scale;
		AddImage(innerBottomTopLineR.render);
		
		
		float titleHeight = 8.0f;
		float titleContentOffset = 4.0f;
		
		// The Equipments title sits at height - 198; neither DialogTitle is kept in a field of
		// this class.
		float itemSlotTitleYPos = innerTopDialogBottom - innerDialogLeftPadding - titleHeight;
		Rect itemTitleRect = new Rect(innerDialogLeftPadding, itemSlotTitleYPos, 0.0f, 0.0f);
		DialogTitle itemTitle = new DialogTitle(DialogTitleType.SmallSingleString, itemTitleRect, _selfTransform);
		itemTitle.SetTitle ("Equipments", EasyMotion2D.SpriteRendererAnchor.TopCenter);
		
		
		
		
		// The item slots' centre y is height - 198 - 26 - 50 - 4 = height - 278.
		float itemSlotTopPoint = itemSlotTitleYPos - innerDialogLeftPadding - itemSlotHeight / 2.0f - titleContentOffset;
		
		for(int n=0; n<itemSlotCount; ++n)
		{
			// Item and skill slots step by itemSlotHeight plus 4 along x, giving 80, 184, 288, 392
			// and 496, unlike the 132 step of the character slots.
			float itemPosX = innerDialogLeftPadding + titleContentOffset + itemSlotHeight / 2.0f + (itemSlotHeight + titleContentOffset) * n;
			CRSprite itemSlotFrame = new CRSprite(
				new Vector3(itemPosX, itemSlotTopPoint, 0.0f),
				UISettingValues.BDItemSlotFrame,
				"Item_" + n.ToString() + "_Frame", _selfTransform);
			AddImage(itemSlotFrame.render);
			
			CRSpriteData data = itemData[n];
			
			CRSprite itemSlotBG = new CRSprite(
				new Vector3(itemPosX, itemSlotTopPoint, 0.0f),
				data,
				"Item_" + n.ToString() + "_BG", _selfTransform);
			AddImage(itemSlotBG.render);
		}
		
		

		
		
		// The Skills title sits 58 below the item row, at height - 336, and the skill row centre
		// then falls at height - 416.
		float skillSlotTitleYPos = itemSlotTopPoint - itemSlotHeight / 2.0f - titleHeight;
		Rect skillTitleRect = new Rect(innerDialogLeftPadding, skillSlotTitleYPos, 0.0f, 0.0f);
		DialogTitle skillTitle = new DialogTitle(DialogTitleType.SmallSingleString, skillTitleRect, _selfTransform);
		skillTitle.SetTitle ("Skills", EasyMotion2D.SpriteRendererAnchor.TopCenter);
		
		float skillSlotTopPoint = skillSlotTitleYPos - innerDialogLeftPadding - itemSlotHeight / 2.0f - titleContentOffset;
		
		for(int n=0; n<itemSlotCount; ++n)
		{
			float SkillPosX = innerDialogLeftPadding + titleContentOffset + itemSlotHeight / 2.0f + (itemSlotHeight + titleContentOffset) * n;
			CRSprite skillSlotFrame = new CRSprite(
				new Vector3(SkillPosX, skillSlotTopPoint, 0.0f),
				UISettingValues.BDItemSlotFrame,
				"Skill_" + n.ToString() + "_Frame", _selfTransform);
			AddImage(skillSlotFrame.render);
			
			CRSpriteData data = skillData[n];
			
			CRSprite skillSlotBG = new CRSprite(
				new Vector3(SkillPosX, skillSlotTopPoint, 0.0f),
				data,
				"Skill_" + n.ToString() + "_BG", _selfTransform);
			AddImage(skillSlotBG.render);
		}
		
	}
}
