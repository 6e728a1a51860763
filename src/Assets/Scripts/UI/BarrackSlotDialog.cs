/*
 * Builds and drives a barrack panel for one mercenary. From top to bottom it holds an entry
 * dialog, a name and class/level caption, a five-slot equipment list and an eight-item skill list
 * shown four slots at a time. Init lays everything out once by subtracting margins from the
 * previous element's y. Callers then fill the panel through SetNameLevelClass, SetEquips and
 * SetSkills, which read profile and character data and push new item arrays into the lists, while
 * MercenaryId.None resets both lists. Activation, listener and building-controller calls are
 * passed on to the entry dialog and both lists, and ReleaseSelf tears these down before the base
 * frame.
 */
using System.Collections.Generic;
using EasyMotion2D;
using UnityEngine;
using Sprite = EasyMotion2D.Sprite;

public class BarrackSlotDialog : FrameDialog, ITouchInterface
{
    /// <summary>
    /// Children built in Init and released, then nulled, in ReleaseSelf. The public methods below
    /// use them without null checks, so they work only between construction and ReleaseSelf.
    /// </summary>
    private BarrackEntryDialog _barrackEntryDialog;
    private ItemSlotList _itemList;
    private SkillSlotList _skillList;
    private BitmapFontTextRenderer _nameTextRenderer;
    private BitmapFontTextRenderer _levelClassTextRenderer;
    private BitmapFontTextRenderer _skillTitleTextRenderer;

    /// <summary>
    /// The base constructor runs first and supplies _selfTransform, which Init names, positions and
    /// uses as the parent of every child it creates.
    /// </summary>
    public BarrackSlotDialog(Rect rect, Transform parent) : base (FrameType.MercenarySlotDialog, rect, Values.TOWN_INNER_BD_BG_COLOR,  parent)
	{
        Init(rect);
	}

    /// <summary>
    /// Each child is released and then set to null, so a second call skips what is already gone.
    /// The base frame is released last, after its children.
    /// </summary>
    public void ReleaseSelf()
    {
        if (_barrackEntryDialog != null)
        {
            _barrackEntryDialog.ReleaseSelf();
            _barrackEntryDialog = null;
        }

        if (_itemList != null)
        {
            _itemList.ReleaseSelf();
            _itemList = null;
        }

        if (_skillList != null)
        {
            _skillList.ReleaseSelf();
            _skillList = null;
        }

        if (_nameTextRenderer != null)
        {
            _nameTextRenderer.Clear();
            _nameTextRenderer = null;
        }

        if (_levelClassTextRenderer != null)
        {
            _levelClassTextRenderer.Clear();
            _levelClassTextRenderer = null;
        }

        if (_skillTitleTextRenderer != null)
        {
            _skillTitleTextRenderer.Clear();
            _skillTitleTextRenderer = null;
        }

        base.ReleaseSelf();
    }

    private void Init(Rect rect)
    {
        // The dialog sits at the rect's x/y with z 1. Children are placed in this transform's
        // local space.
        _selfTransform.name = "MercenarySlotDialog";
        _selfTransform.localPosition = new Vector3(rect.x, rect.y, 1f);

        float dialogCenterX = rect.x + (rect.width / 2.0f);

        // Five equipment slots, and four skill slots visible at once in the skill list.
        int itemListElementNum = 5;
        int skillListElementNum = 4;

        float markHeight = 128f;

        CRSpriteData[]itemSpriteData = new CRSpriteData[itemListElementNum];
        itemSpriteData[0] = UISettingValues.BDItemSlotBGWeapon;
        itemSpriteData[1] = UISettingValues.BDItemSlotBGArmor;
        itemSpriteData[2] = UISettingValues.BDItemSlotBGAcc_0;
        itemSpriteData[3] = UISettingValues.BDItemSlotBGAcc_1;
        itemSpriteData[4] = UISettingValues.BDItemSlotBGAcc_2;

        // The skill slot backgrounds reuse the first four equipment background sprites.
        CRSpriteData[]skillSpriteData = new CRSpriteData[skillListElementNum];
        skillSpriteData[0] = UISettingValues.BDItemSlotBGWeapon;
        skillSpriteData[1] = UISettingValues.BDItemSlotBGArmor;
        skillSpriteData[2] = UISettingValues.BDItemSlotBGAcc_0;
        skillSpriteData[3] = UISettingValues.BDItemSlotBGAcc_1;

        float barrackEntryDialogMargin = 16f;
        float segmentMargin = 10f;
        float lineThick = 4f;
        // Reserves 128 + 16 + 2 × 10 = 164 units at the top for the entry area. For example, a
        // rect height of 800 gives a dividing line at y 636 and an entry rect 148 high (800 − 636
        // − 16), inset 16 on the left, right and top.
        float barrackEntryHeight = rect.height - (markHeight + barrackEntryDialogMargin + segmentMargin * 2.0f);
        Rect barrackEntryRect = new Rect(barrackEntryDialogMargin, barrackEntryHeight, rect.width - barrackEntryDialogMargin * 2.0f, rect.height - barrackEntryHeight - barrackEntryDialogMargin);
        _barrackEntryDialog = new BarrackEntryDialog(barrackEntryRect, _selfTransform);

        // Joint caps go at both ends of the dividing line, x 0 and x rect.width, at the same y as
        // the line.
        CRSprite joinLineleftData = new CRSprite(new Vector3(0f, barrackEntryHeight, 0f), UISettingValues.BDOutterDialogJointL, "MiddleLineJointL", _selfTransform);
        AddImage(joinLineleftData.render);
        
        CRSprite joinLineRightData = new CRSprite(new Vector3(rect.width, barrackEntryHeight, 0f), UISettingValues.BDOutterDialogJointR, "MiddleLineJointR", _selfTransform);
        AddImage(joinLineRightData.render);

        CRSprite lineData = new CRSprite(new Vector3(0f, barrackEntryHeight, 0f), UISettingValues.BDOutterDialogLineHalf, "MiddleLine", _selfTransform);
        Vector3 scale = lineData.selfTransform.localScale;
        // Stretches the line sprite across the dialog by dividing the width by lineThick. A
        // 480-wide rect gives an x scale of 120.
        scale.x = rect.width / lineThick;
        lineData.selfTransform.localScale = scale;

        AddImage(lineData.render);

        float separateLineMargin = 80f;
        float barrackNameMargin = 20f;
        float barrackBarMargin = 32f;
        float barrackTitleMargin = 16f;
        float barrackTitleYMargin = 8f;
        float listTitleMargin = 16;
        float listSpaceHeight = 32f;
        float itemListSpaceHeight = 32f;

        // The rest of the layout steps downward from the dividing line. With the line at 636, the
        // name sits at 616, the underbar at 584, the level/class caption at 580 and the equipment
        // title at 560.
        float nameHeight = barrackEntryHeight - barrackNameMargin;
        // Created with empty text; SetNameLevelClass fills it later.
        CRText nameText = new CRText(true, new Vector3(dialogCenterX, nameHeight, 0f), string.Empty, "NanumMyungjo", 30, Color.yellow, 41, SpriteRendererAnchor.CENTER, _selfTransform);
        _nameTextRenderer = nameText.render;

        float nameBarHeight = nameHeight - barrackBarMargin;
        CRSprite nameBarData = new CRSprite(new Vector3(dialogCenterX, nameBarHeight, 0.0f), UISettingValues.BDMercenaryNameUnderbar, "LineUnderMercenaryName", _selfTransform);
        AddImage(nameBarData.render);

        float levelClassHeight = nameBarHeight - 4.0f;
        string levelClassText = string.Empty;
        CRText levelClassData = new CRText(true, new Vector3(dialogCenterX, levelClassHeight, 0f), levelClassText, "NanumMyungjo", 26, Color.white, 41, SpriteRendererAnchor.CENTER, _selfTransform);
        _levelClassTextRenderer = levelClassData.render;


        float equipListTitleHeight = nameBarHeight - listTitleMargin - barrackTitleYMargin;
        string equipListText = TextManager.GetText("Barrack_Equipments");
        // The list titles are left-anchored at x 48 (32 + 16). This title's renderer is not kept
        // in a field, unlike the skill title.
        CRText equipListTitleData = new CRText(true, new Vector3(itemListSpaceHeight + barrackTitleMargin, equipListTitleHeight, 0f), equipListText, "NanumMyungjo", 26, Color.white, 41, SpriteRendererAnchor.MIDDLE_LEFT, _selfTransform);

        // Drops half of the 80-unit list height plus 32 below the title. A title at 560 gives an
        // equipment list at y 488, 80 high and as wide as the dialog.
        float itemListHeight = equipListTitleHeight - separateLineMargin / 2.0f - listSpaceHeight;
        ItemSlotListItem[] itemDatas = new ItemSlotListItem[itemListElementNum];

        for (int ii = 0; ii < itemListElementNum; ii++)
        {
            // Starting slots have no type and no sprite. SetEquips later replaces all five.
            itemDatas[ii] = new ItemSlotListItem(ListElementType.None, ii, null);
        }

        _itemList = new ItemSlotList(itemDatas, new Rect(0f, itemListHeight, rect.width, separateLineMargin), itemListElementNum, _selfTransform);
        // The list is made touchable and visible right away.
        _itemList.SetActivate(true, true);

        // Continuing the example, the skill title lands at 488 − 40 − 16 = 432 and the skill list
        // at 432 − 80 − 32 = 320.
        float skillTitleHeight = itemListHeight - separateLineMargin / 2.0f - listTitleMargin;
        string skillTitle = TextManager.GetText("Barrack_ActiveSkills");
        CRText skillTitleText = new CRText(true, new Vector3(itemListSpaceHeight + barrackTitleMargin, skillTitleHeight, 0f), skillTitle, "NanumMyungjo", 26, Color.white, 41, SpriteRendererAnchor.MIDDLE_LEFT, _selfTransform);
        // Kept in a field because SkillListScrollTo rewrites this title when the page changes.
        _skillTitleTextRenderer = skillTitleText.render;
        float skillListHeight = skillTitleHeight - separateLineMargin - listSpaceHeight;

        // Eight skill entries against four visible slots give two pages. The first four slots are
        // meant for active skills and the rest for passive ones.
        SkillSlotListListItem[] skillDatas = new SkillSlotListListItem[8];

        for (int ii = 0; ii < 8; ii++)
        {
            skillDatas[ii] = new SkillSlotListListItem(ListElementType.None, ii, (Sprite)null);
        }

        // Unlike the item list, the skill list also receives this dialog.
        _skillList = new SkillSlotList(skillDatas, new Rect(0f, skillListHeight, rect.width, separateLineMargin), skillListElementNum, this, _selfTransform);
        _skillList.SetActivate(true, true);
    }

    /// <summary>
    /// Page 0 shows the active-skills title, and any other page number shows the passive-skills
    /// title.
    /// </summary>
    public void SkillListScrollTo(int page)
    {
        if (page == 0)
        {
            _skillTitleTextRenderer.text = TextManager.GetText("Barrack_ActiveSkills");
        }
        else
        {
            _skillTitleTextRenderer.text = TextManager.GetText("Barrack_PassiveSkills");
        }
    }

    /// <summary>
    /// Enables or disables touch listening on the entry dialog and both lists together.
    /// </summary>
    public void ActivateListener(bool on)
    {
        _barrackEntryDialog.ActivateListener(on);
        _itemList.ActivateListener(on);
        _skillList.ActivateListener(on);
    }

    /// <summary>
    /// Selection calls go straight to the owning child: entry slots to the entry dialog, item slots
    /// to the equipment list.
    /// </summary>
    public void SelectEntrySlot(int slotNum)
    {
        _barrackEntryDialog.SelectEntrySlot(slotNum);
    }

    public void SelectItemSlot(int slotNum)
    {
        _itemList.SelectElement(slotNum);
    }

    /// <summary>
    /// Rebuilds all five equipment slots for the given mercenary. None shows untyped slots with
    /// fixed icons from the inner-assets sheet. Any other id reads the equipped items from the
    /// current profile and labels each slot with a type.
    /// </summary>
    public void SetEquips(MercenaryId mercenaryId)
    {
        if (mercenaryId == MercenaryId.None)
        {
            ItemSlotListItem[] itemDatas = new ItemSlotListItem[5];
            // The asset is loaded on every call. The icons used here are the same fixed indices in
            // sprite group 6 that serve as fallbacks in the other branch.
            SpriteAsset spriteAsset = (SpriteAsset)Resources.Load("SpriteAssets/BD_Inner_Assets", typeof(SpriteAsset));
            SpriteGroup[] spriteGroups = spriteAsset.spriteGroups;
            Sprite[] barrackEntryIcons = spriteGroups[6].frames;
            Sprite weaponIcon = barrackEntryIcons[42];
            Sprite armorIcon = barrackEntryIcons[39];
            Sprite acc1Icon = barrackEntryIcons[36];
            Sprite acc2Icon = barrackEntryIcons[37];
            Sprite acc3Icon = barrackEntryIcons[38];

            // All five empty slots get index 0 and type None. Only the icon tells them apart.
            itemDatas[0] = new ItemSlotListItem(ListElementType.None, 0, weaponIcon);
            itemDatas[1] = new ItemSlotListItem(ListElementType.None, 0, armorIcon);
            itemDatas[2] = new ItemSlotListItem(ListElementType.None, 0, acc1Icon);
            itemDatas[3] = new ItemSlotListItem(ListElementType.None, 0, acc2Icon);
            itemDatas[4] = new ItemSlotListItem(ListElementType.None, 0, acc3Icon);

            _itemList.UpdateList(itemDatas);
        }
        else
        {
            ItemSlotListItem[] itemDatas = new ItemSlotListItem[5];

            // Each of the five profile arrays is indexed by the mercenary's enum value, so every
            // array must have an entry for that id.
            ItemIndexType itemWeaponIndexType = GameManager.instance.currentProfile._mercenariesItemWeapon[(int)mercenaryId];
            ItemIndexType itemArmorIndexType = GameManager.instance.currentProfile._mercenariesItemArmor[(int)mercenaryId];
            ItemIndexType itemAcc0IndexType = GameManager.instance.currentProfile._mercenariesItemAcc0[(int)mercenaryId];
            ItemIndexType itemAcc1IndexType = GameManager.instance.currentProfile._mercenariesItemAcc1[(int)mercenaryId];
            ItemIndexType itemAcc2IndexType = GameManager.instance.currentProfile._mercenariesItemAcc2[(int)mercenaryId];

            ClassType classType = GameManager.instance.GetClassType(mercenaryId);

            ListElementType itemWeaponType = ListElementType.None;
            ListElementType itemArmorType = ListElementType.None;

            // The class decides the weapon and armor slot types, for example a Knight gets a
            // Knight weapon with heavy armor and a Mage a Mage weapon with a robe. A class outside
            // these seven leaves both types as None.
            switch (classType)
            {
                case ClassType.Archer:
                    itemWeaponType = ListElementType.ItemWeaponArcher;
                    itemArmorType = ListElementType.ItemArmorLight;
                    break;
                case ClassType.Assassin:
                    itemWeaponType = ListElementType.ItemWeaponAssasin;
                    itemArmorType = ListElementType.ItemArmorLight;
                    break;
                case ClassType.Berserker:
                    itemWeaponType = ListElementType.ItemWeaponBerserker;
                    itemArmorType = ListElementType.ItemArmorLight;
                    break;
                case ClassType.Knight:
                    itemWeaponType = ListElementType.ItemWeaponKnight;
                    itemArmorType = ListElementType.ItemArmorHeavy;
                    break;
                case ClassType.Mage:
                    itemWeaponType = ListElementType.ItemWeaponMage;
                    itemArmorType = ListElementType.ItemArmorRobe;
                    break;
                case ClassType.Swordman:
                    itemWeaponType = ListElementType.ItemWeaponSword;
                    itemArmorType = ListElementType.ItemArmorHeavy;
                    break;
                case ClassType.Wizard:
                    itemWeaponType = ListElementType.ItemWeaponWizard;
                    itemArmorType = ListElementType.ItemArmorRobe;
                    break;
            }

            // An item with no sprite from CRItemData falls back to the matching group-6 icon
            // below, so every slot always shows an icon.
            Sprite itemWeaponIcon = CRItemData.GetSprite(itemWeaponIndexType);
            Sprite itemArmorIcon = CRItemData.GetSprite(itemArmorIndexType);
            Sprite itemAcc0Icon = CRItemData.GetSprite(itemAcc0IndexType);
            Sprite itemAcc1Icon = CRItemData.GetSprite(itemAcc1IndexType);
            Sprite itemAcc2Icon = CRItemData.GetSprite(itemAcc2IndexType);

            SpriteAsset spriteAsset = (SpriteAsset)Resources.Load("SpriteAssets/BD_Inner_Assets", typeof(SpriteAsset));
            SpriteGroup[] spriteGroups = spriteAsset.spriteGroups;
            Sprite[] barrackEntryIcons = spriteGroups[6].frames;

            if (itemWeaponIcon == null)
            {
                itemWeaponIcon = barrackEntryIcons[42];
            }
            if (itemArmorIcon == null)
            {
                itemArmorIcon = barrackEntryIcons[39];
            }
            if (itemAcc0Icon == null)
            {
                itemAcc0Icon = barrackEntryIcons[36];
            }
            if (itemAcc1Icon == null)
            {
                itemAcc1Icon = barrackEntryIcons[37];
            }
            if (itemAcc2Icon == null)
            {
                itemAcc2Icon = barrackEntryIcons[38];
            }

            // Slots 0 and 1 use the class-based types and slots 2–4 are always accessories. Each
            // slot stores the item's index value as its int.
            itemDatas[0] = new ItemSlotListItem(itemWeaponType, (int)itemWeaponIndexType, itemWeaponIcon);
            itemDatas[1] = new ItemSlotListItem(itemArmorType, (int)itemArmorIndexType, itemArmorIcon);
            itemDatas[2] = new ItemSlotListItem(ListElementType.ItemAccessory, (int)itemAcc0IndexType, itemAcc0Icon);
            itemDatas[3] = new ItemSlotListItem(ListElementType.ItemAccessory, (int)itemAcc1IndexType, itemAcc1Icon);
            itemDatas[4] = new ItemSlotListItem(ListElementType.ItemAccessory, (int)itemAcc2IndexType, itemAcc2Icon);

            _itemList.UpdateList(itemDatas);
        }
    }

    /// <summary>
    /// Fills the eight skill entries. None gives eight empty, untyped entries. Otherwise it places
    /// up to four active skills from slot 0, then up to four passive skills right after them.
    /// </summary>
    public void SetSkills(MercenaryId mercenaryId)
    {
        if (mercenaryId == MercenaryId.None)
        {
            SkillSlotListListItem[] skillDatas = new SkillSlotListListItem[8];

            for (int ii = 0; ii < 8; ii++)
            {
                skillDatas[ii] = new SkillSlotListListItem(ListElementType.None, ii, (Sprite)null);
            }
            
            _skillList.UpdateList(skillDatas);
        }
        else
        {
            SpriteAsset skillIconAsset = (SpriteAsset)Resources.Load("SpriteAssets/SkillIcon64Assets", typeof(SpriteAsset));
            SpriteGroup[] skillIconSpriteGroups = skillIconAsset.spriteGroups;

            // The class picks which skill icon group to use (1 to 7) and the element type for
            // active skills. Group 0 holds passive icons. The class must be one of the seven
            // listed, or the index stays −1 and the group lookup below throws
            // IndexOutOfRangeException.
            int skillTypeIndex = -1;
            ClassType classType = GameManager.instance.GetClassType(mercenaryId);

            ListElementType skillElementType = ListElementType.None;

            switch (classType)
            {
                case ClassType.Swordman:
                    skillTypeIndex = 6;
                    skillElementType = ListElementType.SkillSwordman;
                    break;
                case ClassType.Knight:
                    skillTypeIndex = 4;
                    skillElementType = ListElementType.SkillKnight;
                    break;
                case ClassType.Berserker:
                    skillTypeIndex = 3;
                    skillElementType = ListElementType.SkillBerserker;
                    break;
                case ClassType.Archer:
                    skillTypeIndex = 1;
                    skillElementType = ListElementType.SkillArcher;
                    break;
                case ClassType.Wizard:
                    skillTypeIndex = 7;
                    skillElementType = ListElementType.SkillWizard;
                    break;
                case ClassType.Mage:
                    skillTypeIndex = 5;
                    skillElementType = ListElementType.SkillMage;
                    break;
                case ClassType.Assassin:
                    skillTypeIndex = 2;
                    skillElementType = ListElementType.SkillAssasin;
                    break;
            }

            Sprite[] skillSprites = skillIconSpriteGroups[skillTypeIndex].frames;
            Sprite[] passiveSkillSprites = skillIconSpriteGroups[0].frames;

            SkillSlotListListItem[] skillDatas = new SkillSlotListListItem[8];

            // The character's current level decides, per skill, whether it is shown as unlocked or
            // as locked with its unlock level.
            BaseCharacterData characterData = CharacterDataPool.instance.GetCharacterData(mercenaryId);

            int characterLevel = characterData.status.level;

            List<ActiveSkillSet> activeSkillSetList = characterData.activeSkillSet;

            int skillListIndex = 0;

            // Only the first four active skills are used, even if the character has more.
            for (int ii = 0; ii < activeSkillSetList.Count; ii++)
            {
                if (ii >= 4)
                {
                    break;
                }

                ActiveSkillSet activeSkillSet = activeSkillSetList[ii];

                int skillUnLockLv = activeSkillSet.acquiredLevel;
                int skillSpriteIndex = activeSkillSet.skillData.skillSpriteIndex;

                // The skill's sprite index must be valid within its class's icon group.
                Sprite skillSprite = skillSprites[skillSpriteIndex];

                // A skill is unlocked once the level reaches acquiredLevel. A level-5 character
                // sees a skill acquired at 5 as unlocked, but one acquired at 8 as locked with the
                // label "8".
                if (characterLevel >= skillUnLockLv)
                {
                    skillDatas[skillListIndex] = new SkillSlotListListItem(skillElementType, (int)activeSkillSetList[ii].skillId, skillSprite);
                }
                else
                {
                    skillDatas[skillListIndex] = new SkillSlotListListItem(skillElementType, (int)activeSkillSetList[ii].skillId, skillSprite, true, skillUnLockLv.ToString());
                }

                // skillListIndex carries on into the passive loop, so passives start right after
                // the last active. With 3 actives and 2 passives, slots 0–4 are filled and slots
                // 5–7 stay null.
                skillListIndex++;
            }

            List<PassiveSkillSet> passiveSkillSetList = characterData.passiveSkillSet;

            // Passive skills follow the same four-item cap and unlock rule, but always use element
            // type SkillPassive and icon group 0.
            for (int ii = 0; ii < passiveSkillSetList.Count; ii++)
            {
                if (ii >= 4)
                {
                    break;
                }

                PassiveSkillSet passiveSkillSet = passiveSkillSetList[ii];

                int skillUnLockLv = passiveSkillSet.acquiredLevel;
                int skillSpriteIndex = passiveSkillSet.skillData.skillSpriteIndex;

                Sprite skillSprite = passiveSkillSprites[skillSpriteIndex];

                if (characterLevel >= skillUnLockLv)
                {
                    skillDatas[skillListIndex] = new SkillSlotListListItem(ListElementType.SkillPassive, (int)passiveSkillSetList[ii].skillId, skillSprite);
                }
                else
                {
                    skillDatas[skillListIndex] = new SkillSlotListListItem(ListElementType.SkillPassive, (int)passiveSkillSetList[ii].skillId, skillSprite, true, skillUnLockLv.ToString());
                }

                skillListIndex++;
            }

            _skillList.UpdateList(skillDatas);
        }
    }

    public void EntryUpdate()
    {
        _barrackEntryDialog.EntryUpdate();
    }

    /// <summary>
    /// Passes the same touch and visibility flags to both lists and then the entry dialog.
    /// </summary>
    public void SetActivate(bool touchActive, bool objectActive)
    {
        _itemList.SetActivate(touchActive, objectActive);
        _skillList.SetActivate(touchActive, objectActive);
        _barrackEntryDialog.SetActivate(touchActive, objectActive);
    }

    /// <summary>
    /// The lists take the controller as a field, while the entry dialog receives it through its own
    /// setter.
    /// </summary>
    public void SetBuildingController(BuildingController buildingController)
    {
        _itemList.buildingController = buildingController;
        _skillList.buildingController = buildingController;
        _barrackEntryDialog.SetBuildingController(buildingController);
    }


    /// <summary>
    /// Looks the name up by the enum's name string and builds the caption as class text, a space,
    /// the "LV." text and the level from the profile. If those texts are "Knight" and "LV.", level
    /// 7 shows "Knight LV.7".
    /// </summary>
    public void SetNameLevelClass(MercenaryId mercenaryId)
    {
        ClassType classType = GameManager.instance.GetClassType(mercenaryId);
        int mercenaryLevel = GameManager.instance.currentProfile._mercenariesLevel[(int)mercenaryId];

        string mercenaryName = TextManager.GetText(mercenaryId.ToString()); ;
        string classNameAndLevel = TextManager.GetText(classType.ToString()) + " " + TextManager.GetText("LV.") + mercenaryLevel.ToString();
        
        _nameTextRenderer.text = mercenaryName;
        _levelClassTextRenderer.text = classNameAndLevel;
    }

    /// <summary>
    /// Touch handler required by ITouchInterface. It checks the touch state but takes no action for
    /// any of them.
    /// </summary>
    public void PressedButton(Vector3 position, TouchState state, Transform transform)
	{
		switch (state) {
		case TouchState.Began:
			break;
		case TouchState.Move:
			break;
		case TouchState.End:



			break;
		default:
			break;
		}
	}
}
