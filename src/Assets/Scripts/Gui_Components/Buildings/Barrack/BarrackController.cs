/*
 * Runs the barrack screen, where mercenaries are placed in the entry line-up and their gear is
 * changed. It builds a slot dialog for the entry line-up plus the selected mercenary's equipment
 * and skills, a two-tab inventory dialog (items on tab 0, owned mercenaries on tab 1), a
 * description strip and an OK popup. Taps, double taps and drag-and-drop drops are turned into
 * edits of _gameManager.currentProfile. Each edit then refreshes the affected dialogs, plays a
 * sound and rebuilds the description through SendParamData. Per-mercenary equipment arrays are
 * indexed by _selectedEntryMercenary, so every item swap acts on whichever mercenary that field
 * holds at the time. SelectListElement, the five-argument DoubleTabListElement and DropElement
 * clear the inherited _dragMutex on every exit path.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Owns the four dialogs and the shared description data for the barrack screen. It also remembers
/// which entry row is selected, separately from the inherited _selectedElement, so that later item
/// and skill actions know whose equipment to touch.
/// </summary>
public class BarrackController : BuildingController
{
    /// <summary>
    /// Result of hit-testing a drop position against the three stored rectangles. DropElement
    /// switches on it to pick the handling branch.
    /// </summary>
    private enum BarrackDropHandlerType
    {
        /// <summary>
        /// Returned by GetResponsibleDialog when the drop point lies in none of the rectangles;
        /// DropElement then takes its default branch and does nothing.
        /// </summary>
        None = -1,
        MercEntry,
        ItemSlot,
        Inventory,
    }

    private BarrackSlotDialog _barrackSlotDialog;
    private BarrackInvenDialog _barrackInvenDialog;
    private BarrackDescDialog _barrackDescrptionDialog;
    private PopupDialog _popupDialog;

    /// <summary>
    /// One instance is reused for every description update; SendParamData overwrites its fields
    /// before each SetText call, so fields not set for the current type keep their values from the
    /// previous call.
    /// </summary>
    private BarrackDescParamData _barrackDescParamData;

    /// <summary>
    /// The entry row last selected in the slot dialog. It is kept apart from _selectedElement so
    /// that selecting an item or skill afterwards does not lose track of the mercenary being
    /// edited.
    /// </summary>
    private CRListElement _selectedEntry;

    /// <summary>
    /// Mercenary id taken from the selected entry row's index; it is the column used in every
    /// per-mercenary equipment array and in the skill lookups.
    /// </summary>
    private MercenaryId _selectedEntryMercenary;
    /// <summary>
    /// Previous value of _selectedEntryMercenary. SelectListElement compares the two so that
    /// re-tapping the same mercenary skips reloading equips, skills and the owned-item list.
    /// </summary>
    private MercenaryId _oldSelectedEntryMercenary;

    /// <summary>
    /// Hit areas for drops, supplied through the write-only setters below. They are compared with
    /// the drop position after the camera's x offset has been subtracted in GetResponsibleDialog.
    /// </summary>
    private Rect _mercEntryRect;
    private Rect _itemSlotRect;
    private Rect _invenRect;

    public BarrackController()
    {

    }

    /// <summary>
    /// Releases every owned dialog and data object and nulls each field, so a second call skips
    /// them. The inherited cleanup runs only after all of them.
    /// </summary>
    public void        ReleaseSelf()
    {
        if(null != _barrackSlotDialog)
        {
            _barrackSlotDialog.ReleaseSelf();
            _barrackSlotDialog = null;
        }

        if(null != _barrackInvenDialog)
        {
            _barrackInvenDialog.ReleaseSelf();
            _barrackInvenDialog = null;
        }

        if(null != _barrackDescrptionDialog)
        {
            _barrackDescrptionDialog.ReleaseSelf();
            _barrackDescrptionDialog = null;
        }

		if( null != _popupDialog)
		{
			_popupDialog.ReleaseSelf();
			_popupDialog = null;
		}

        if(null != _barrackDescParamData)
        {
            _barrackDescParamData.ReleaseSelf();
            _barrackDescParamData = null;
        }

        if(null != _selectedEntry)
        {
            _selectedEntry.ReleaseSelf();
            _selectedEntry = null;
        }
        // Called last, so the base cleanup runs after this class has released the objects it owns.
        base.ReleaseSelf();
    }

    /// <summary>
    /// Write-only; the value is read only by GetResponsibleDialog when a drop is hit-tested.
    /// </summary>
    public Rect         mercEntryRect
    {
        set
        {
            _mercEntryRect = value;
        }
    }

    public Rect         itemSlotRect
    {
        set
        {
            _itemSlotRect = value;
        }
    }
  
    public Rect         invenRect
    {
        set
        {
            _invenRect = value;
        }
    }

    /// <summary>
    /// Read-only view of the mercenary whose equipment and skills are shown in the slot dialog; it
    /// is MercenaryId.None until an entry row is selected.
    /// </summary>
    public MercenaryId  selectedEntryMercenary
    {
        get
        {
            return _selectedEntryMercenary;
        }
    }

    /// <summary>
    /// Switches the inventory dialog to the tab that lists the given element type, so the list an
    /// element was just moved to or from is visible. Item types map to tab 0 and MercenaryEntry to
    /// tab 1. The tab is changed only when it differs from the current one.
    /// </summary>
    public void CheckTabState(ListElementType listElementType)
    {
        int targetTabNum = -1;

        switch (listElementType)
        {
            #region Item tabNum = 0
            case ListElementType.ItemWeaponSword:
            case ListElementType.ItemWeaponKnight:
            case ListElementType.ItemWeaponBerserker:
            case ListElementType.ItemWeaponArcher:
            case ListElementType.ItemWeaponWizard:
            case ListElementType.ItemWeaponMage:
            case ListElementType.ItemWeaponAssasin:
            case ListElementType.ItemArmorHeavy:
            case ListElementType.ItemArmorLight:
            case ListElementType.ItemArmorRobe:
            case ListElementType.ItemAccessory:

                targetTabNum = 0;
                break;
            #endregion
            #region Mercenary tabNum = 1
            case ListElementType.MercenaryEntry:

                targetTabNum = 1;
                break;
            #endregion
            #region else
            // Every other type, including skills and MercenaryOwn, leaves the tab unchanged.
            default:
                return;
            #endregion
        }
        // Always true after the switch, because the default case returns before reaching this
        // point.
        if (0 <= targetTabNum)
        {
            int currentTabNum = _barrackInvenDialog.tabDialog.currentSelectedTab;
            if (currentTabNum != targetTabNum)
            {
                _barrackInvenDialog.TabEnabling(targetTabNum);
            }
        }
    }

    /// <summary>
    /// Passes through the inventory dialog's current item page; DropElement uses the same page
    /// value to turn an on-page slot into an absolute bag index.
    /// </summary>
    public int          GetItemInvenCurrentPage()
    {
        return _barrackInvenDialog.GetItemInvenCurrentPage();
    }

    public int          GetCurrentTabNum()
    {
        return _barrackInvenDialog.tabDialog.currentSelectedTab;
    }

    /// <summary>
    /// Builds all dialogs under the scene's Barrack object and resets the entry selection. It lays
    /// out the three panels from fixed margins, selects entry slot 0 with its description, and
    /// creates the popup hidden.
    /// </summary>
    protected override void MakeComponents()
    {
      
        // Looks the parent up by name under the main camera; if the path does not exist, Find
        // returns null and the dialogs are created without that parent.
        _parent = Camera.main.transform.Find("BG_Buildings").Find("Barrack");
        _selectedEntry = null;
        _selectedEntryMercenary = _oldSelectedEntryMercenary = MercenaryId.None;

        // Layout constants in screen units: a 4-unit margin, half of it between panels, a 576-wide
        // left column and a 100-high description strip along the top.
        float space          = 4.0f;
        float spaceHalf      = space / 2.0f;
        float leftWidth      = 576.0f;
        float topHeight      = 100.0f;

        // Left column below the strip. For example, with a screen height of 640 it starts at (4,
        // 106) and is 576 wide and 640 - 100 - 10 = 530 high.
        Rect selectDialogRect = new Rect(space, space + topHeight + spaceHalf, leftWidth, _cameraUtil.screenHeight - topHeight - (space * 2.0f + spaceHalf));
        // Right column beside the left one: x = 4 + 576 + 2 = 582, with the same top and height.
        // Its width is the screen width minus 586, for example 374 on a 960-wide screen.
        Rect tabDialogRect = new Rect(space + leftWidth + (spaceHalf), space + topHeight + spaceHalf, _cameraUtil.screenWidth - leftWidth - (space * 2.0f + spaceHalf), _cameraUtil.screenHeight - topHeight - (space * 2.0f + spaceHalf));
        // Full-width strip at (4, 4), 100 high, holding the description text.
        Rect descriptionDialogRect = new Rect(space, space, _cameraUtil.screenWidth - (space * 2.0f), topHeight);

        _barrackSlotDialog       = new BarrackSlotDialog(selectDialogRect, _parent);
        _barrackSlotDialog.SetBuildingController(this);

        _barrackInvenDialog  = new BarrackInvenDialog(DialogTitleType.LargeGoldNSefirah, tabDialogRect, 2, this, _parent);
        _barrackInvenDialog.SetBuildingController(this);
        _barrackInvenDialog.UpdateMoney();
        _barrackInvenDialog.SetActivate(true, true);

        _barrackDescrptionDialog = new BarrackDescDialog(descriptionDialogRect, _parent);
        _barrackDescParamData = new BarrackDescParamData();

        // Selects the first entry slot so the screen opens with a mercenary already shown, then
        // fills the description for it.
        _barrackSlotDialog.SelectEntrySlot(0);
		SendParamData(BarrackDescDataType.MercEntry);

        float popupWidth = 600.0f;
        float popupHeight = 400.0f;
        // Centers a 600 by 400 popup on the fixed half-screen point. For example, with a half
        // width of 480 and a half height of 320 the popup starts at (180, 120).
        Rect popupRect = new Rect(_cameraUtil.fixedHalfScreenWidth - (popupWidth * 0.5f), _cameraUtil.fixedHalfScreenHeight - (popupHeight * 0.5f), popupWidth, popupHeight);
        _popupDialog = new PopupDialog(popupRect, PopupDialogType.OK, _parent);
        _popupDialog.SetBuildingController(this);
        // Created hidden; PopItem shows it only when the bag is full, and PopupButtonDo hides it
        // again.
        _popupDialog.SetActivate(false, false);
    }
  
    /// <summary>
    /// Handles a single tap on any list element. Entry rows change the mercenary being edited;
    /// every tapped element is highlighted and recorded in _currentViewingElement, and the
    /// description is then rebuilt for the element's type.
    /// </summary>
    public override void        SelectListElement(CRListElement elementRendererSet, ListElementType type, int index, int listIndex)
    {
        if (type == ListElementType.MercenaryEntry)
        {
            // An index of -1 marks an entry slot with no mercenary in it; the tap is dropped
            // without changing the selection or the highlight.
            if (index == -1)
            {
                _dragMutex = false;
                return;
            }

            // Hides the previous entry row's highlight, because entry rows are tracked apart from
            // the inherited selection.
            if (_selectedEntry != null && _selectedEntry.mainSelectRenderer)
            {
                _selectedEntry.mainSelectRenderer.visible = false;
            }

            ReleaseElement();

            _selectedEntry            = elementRendererSet;
            // The old id is saved before the new one is set, so the MercenaryEntry case below can
            // tell whether the mercenary actually changed.
            _oldSelectedEntryMercenary = _selectedEntryMercenary;
            _selectedEntryMercenary    = (MercenaryId)index;
        }
        else
        {
            // When the current selection is the entry row, ReleaseElement is skipped for non-entry
            // taps, so releasing the old element never acts on the entry row.
            if (_selectedElement != _selectedEntry)
            {
                ReleaseElement();
            }
        }

        _selectedElement = elementRendererSet;

        _selectedElement.mainSelectRenderer.visible          = true;
        _currentViewingElement.type      = type;
        _currentViewingElement.index     = index;
        _currentViewingElement.listIndex = listIndex;
        
        switch (type)
        {
            #region Mercenary Entry
            case ListElementType.MercenaryEntry:
                // Equips, skills and the name line are reloaded only when a different mercenary
                // was chosen. Re-tapping the same row refreshes just the description.
                if (_selectedEntryMercenary != _oldSelectedEntryMercenary)
                {
                    _barrackInvenDialog.OwnItemListUpdate();
                    _barrackSlotDialog.SetEquips((MercenaryId)index);
                    _barrackSlotDialog.SetSkills((MercenaryId)index);
                    _barrackSlotDialog.SetNameLevelClass((MercenaryId)index);
                }
				SendParamData(BarrackDescDataType.MercEntry);
                break;
            #endregion
            #region Mercenary Own
            // An owned mercenary in the inventory tab: the dialog is cleared first and then filled
            // from _currentViewingElement.index rather than from the entry selection.
            case ListElementType.MercenaryOwn:
                _barrackDescrptionDialog.SetText(null);
                SendParamData(BarrackDescDataType.MercInven);
                break;
            #endregion
            #region Skill
            case ListElementType.SkillSwordman:
            case ListElementType.SkillKnight:
            case ListElementType.SkillBerserker:
            case ListElementType.SkillArcher:
            case ListElementType.SkillWizard:
            case ListElementType.SkillMage:
            case ListElementType.SkillAssasin:
            case ListElementType.SkillPassive:
				SendParamData(BarrackDescDataType.SkillSlot);
                break;
            #endregion
            #region Item
            case ListElementType.ItemWeaponSword:
            case ListElementType.ItemWeaponKnight:
            case ListElementType.ItemWeaponBerserker:
            case ListElementType.ItemWeaponArcher:
            case ListElementType.ItemWeaponWizard:
            case ListElementType.ItemWeaponMage:
            case ListElementType.ItemWeaponAssasin:
            case ListElementType.ItemArmorHeavy:
            case ListElementType.ItemArmorLight:
            case ListElementType.ItemArmorRobe:
            case ListElementType.ItemAccessory:
                SendParamData(BarrackDescDataType.Item);
                break;
            #endregion
        }
        // Cleared on every path that reaches the end, so a new drag can start after the tap.
        _dragMutex = false;
    }
   
    /// <summary>
    /// Fills _barrackDescParamData for the requested kind and pushes it to the description dialog.
    /// Item and skill data come from _currentViewingElement, while entry and skill lookups use
    /// _selectedEntryMercenary, so SelectListElement must update those fields first. Any unlisted
    /// type clears the dialog.
    /// </summary>
    private void SendParamData(BarrackDescDataType paramType)
	{
		switch (paramType)
		{
			#region Item
			case BarrackDescDataType.Item:
				_barrackDescParamData.paramType = BarrackDescDataType.Item;
				// The viewed element's index is the item id itself; the ability list below is
				// looked up through GetItemRealIndex, while ItemData uses the id unchanged.
				ItemIndexType itemIndex = (ItemIndexType)_currentViewingElement.index;
				List<PassiveAbility> itemAbilities = CRItemData.GetItemAbillity((ItemIndexType)CRItemData.GetItemRealIndex(itemIndex));

				string attack = string.Empty,
					 defence = string.Empty,
					 health = string.Empty,
					 description = string.Empty,
					 result = string.Empty;

				bool hasDescription = false;
				ItemData itemData = CRItemData.GetItemData( itemIndex);
				
				// When description keys exist, their texts are joined with ", " and hasDescription
				// blocks non-status abilities from adding their own text below.
				if (itemData.descriptionKeys != null)
				{
					hasDescription = true;
					for (int DCount0 = 0; DCount0 < itemData.descriptionKeys.Length; ++DCount0)
					{
						if (!description.Equals(string.Empty))
						{
							description += ", ";
						}

						description += TextManager.GetText(itemData.descriptionKeys[DCount0]); ;
					}
				}
				
				// Status abilities fill the attack, defence and max-HP texts; a later ability of
				// the same stat overwrites the earlier one.
				for (int count = 0; count < itemAbilities.Count; ++count)
				{
					if (itemAbilities[count].abilityType == PassiveAbilityType.Status)
					{
						if (itemAbilities[count].statusType == StatusType.Attack)
						{
							attack = itemAbilities[count].description;
						}
						else if (itemAbilities[count].statusType == StatusType.Defense)
						{
							defence = itemAbilities[count].description;
						}
						else if (itemAbilities[count].statusType == StatusType.MaxHp)
						{
							health = itemAbilities[count].description;
						}
					}
					else if(!hasDescription)
					{
						// Non-status abilities are used only when the item has no description
						// keys. MaxHp and None both go to the health text, and any other stat is
						// appended to the description.
						if (itemAbilities[count].statusType == StatusType.MaxHp)
						{
							health = itemAbilities[count].description;
						}
						else if (itemAbilities[count].statusType == StatusType.None)
						{
                            health = itemAbilities[count].description;
						}
						else
						{
							if (description != string.Empty)
							{
								description += ", ";
							}
							description += itemAbilities[count].description;
						}
					}
				}

				if (!hasDescription)
				{
					// With no description keys, the item's duplication text is appended after a ",
					// " separator when it is not null.
					string wideAreaDescription = itemData.descriptionForDuplication;
					if (wideAreaDescription != null)
					{
						description += ", ";
						description += wideAreaDescription;
					}
				}

				// Joins the non-empty parts in the order attack, defence, health, description with
				// ", ". For example, with only "ATK 10" and "HP 50" present the result is "ATK 10,
				// HP 50".
				if (attack != string.Empty)
				{
					result += attack;
				}

				if (defence != string.Empty)
				{
					if (result != string.Empty)
					{
						result += ", ";
					}
					result += defence;
				}

				if (health != string.Empty)
				{
					if (result != string.Empty)
					{
						result += ", ";
					}
					result += health;
				}

				if (description != string.Empty)
				{
					if (result != string.Empty)
					{
						result += ", ";
					}
					result += description;
				}

				string itemClass = null;
				// The item's allowed classes are joined with " / " between localized names. When
				// there is no list, the single using class is localized instead.
				ClassType[] itemClasses = CRItemData.GetAllowableClasses(itemIndex);
				if (itemClasses == null)
				{
					itemClass = TextManager.GetText(CRItemData.GetItemUsingClass(itemIndex).ToString());
				}
				else
				{
					for (int countClass = 0; countClass < itemClasses.Length; ++countClass)
					{
						if (itemClass != null)
						{
							itemClass += " / ";
						}
						itemClass += TextManager.GetText(itemClasses[countClass].ToString());
					}
				}

				_barrackDescParamData.name = TextManager.GetText(itemIndex.ToString());
				// For items, the class list is shown in square brackets through the atkPower
				// field; defPower and healthPoint are not set on this path.
				_barrackDescParamData.atkPower = "[" + itemClass + "]";
				_barrackDescParamData.description = result;
				_barrackDescrptionDialog.SetText(_barrackDescParamData);
				break;
			#endregion
			#region Mercenary in Entry
			// Shows totals for the mercenary chosen in the entry list, together with its localized
			// text under the id name plus "_DS".
			case BarrackDescDataType.MercEntry:
				_barrackDescParamData.paramType = BarrackDescDataType.MercEntry;
				BaseCharacterData mercEntrydata = CharacterDataPool.instance.GetCharacterData(_selectedEntryMercenary);

				string entryAttack = (mercEntrydata.status.totalAtk).ToString();
				string entryDefence = (mercEntrydata.status.totalDef).ToString();
				string entryHealth = (mercEntrydata.status.totalMaxHp).ToString();

				_barrackDescParamData.atkPower = entryAttack;
				_barrackDescParamData.defPower = entryDefence;
				_barrackDescParamData.healthPoint = entryHealth;
				_barrackDescParamData.description = TextManager.GetText(_selectedEntryMercenary.ToString() + "_DS");

				_barrackDescrptionDialog.SetText(_barrackDescParamData);
				break;
			#endregion
			#region Mercenary in Inventory
			case BarrackDescDataType.MercInven:
				// The param type sent is MercEntry here as well; the only difference from the
				// entry case is that the id comes from the viewed inventory element.
				_barrackDescParamData.paramType = BarrackDescDataType.MercEntry;

				MercenaryId mercenaryId = (MercenaryId)_currentViewingElement.index;
				BaseCharacterData mercInvendData = CharacterDataPool.instance.GetCharacterData(mercenaryId);

				string invenAttack = (mercInvendData.status.totalAtk).ToString();
				string invenDefence = (mercInvendData.status.totalDef).ToString();
				string invenHealth = (mercInvendData.status.totalMaxHp).ToString();

				_barrackDescParamData.atkPower = invenAttack;
				_barrackDescParamData.defPower = invenDefence;
				_barrackDescParamData.healthPoint = invenHealth;
				_barrackDescParamData.description = TextManager.GetText(mercenaryId.ToString() + "_DS");

				_barrackDescrptionDialog.SetText(_barrackDescParamData);
				break;
				#endregion
            #region Skill in Slot
            case BarrackDescDataType.SkillSlot:
                _barrackDescParamData.paramType = BarrackDescDataType.SkillSlot;
                BaseCharacterData mercSkillData = CharacterDataPool.instance.GetCharacterData(_selectedEntryMercenary);

                int skillIndex = _currentViewingElement.listIndex;

                // List indices 0 to 3 address activeSkillSet, and index 4 and up address
                // passiveSkillSet at listIndex - 4; for example, listIndex 5 reads
                // passiveSkillSet[1].
                if (4 > skillIndex)
                {
                    _barrackDescParamData.name = mercSkillData.activeSkillSet[skillIndex].skillData.name;

                    // A null active-skill description is shown as empty text. The passive branch
                    // below passes its description through unchanged.
                    if (null == mercSkillData.activeSkillSet[skillIndex].skillData.description)
                    {
                        _barrackDescParamData.description = string.Empty;
                    }
                    else
                    {
                        _barrackDescParamData.description = mercSkillData.activeSkillSet[skillIndex].skillData.description;
                    }
                }
                else
                {
                    _barrackDescParamData.name = mercSkillData.passiveSkillSet[skillIndex - 4].skillData.name;
                    _barrackDescParamData.description = mercSkillData.passiveSkillSet[skillIndex - 4].skillData.description;
                }
                _barrackDescrptionDialog.SetText(_barrackDescParamData);
                break;
            #endregion
            // MercEntry, MercInven, SkillSlot and Item are handled above; any other value clears
            // the description strip.
            default:
                _barrackDescrptionDialog.SetText(null); 
                break;
        }
	}

    /// <summary>
    /// Drops the current entry selection: the id becomes None, the row highlight is hidden, the
    /// slot dialog's equips and skills are set for None and the description is cleared. It does
    /// nothing when no entry row is selected.
    /// </summary>
    private void ReleaseLastEntry()
    {
        if (null != _selectedEntry)
        {
            _selectedEntryMercenary = MercenaryId.None;

            _selectedEntry.mainSelectRenderer.visible = false;
            _selectedEntry = null;

            _barrackSlotDialog.SetEquips(MercenaryId.None);
            _barrackSlotDialog.SetSkills(MercenaryId.None);
            _barrackDescrptionDialog.SetText(null);
        }
    }

    /// <summary>
    /// Handles a double tap by where it came from. In the slot dialog an item is unequipped into
    /// the bag. In the inventory, weapons go to slot 0, armor to slot 1 and accessories to the
    /// first free accessory slot. Mercenary moves go to the two-argument overload. Afterwards the
    /// highlight is hidden and the inventory tab follows the element type.
    /// </summary>
    public override void DoubleTabListElement(ListCallerType callerType, CRListElement elementRendererSet, ListElementType type, int elementIndex, int listIndex)
	{
        if (ListCallerType.Slot == callerType)
        {
            switch(type)
            {
                #region ItemCase
                case ListElementType.ItemWeaponSword:
                case ListElementType.ItemWeaponKnight:
                case ListElementType.ItemWeaponBerserker:
                case ListElementType.ItemWeaponArcher:
                case ListElementType.ItemWeaponWizard:
                case ListElementType.ItemWeaponMage:
                case ListElementType.ItemWeaponAssasin:
                case ListElementType.ItemArmorHeavy:
                case ListElementType.ItemArmorLight:
                case ListElementType.ItemArmorRobe:
                case ListElementType.ItemAccessory:

                    // listIndex is the equipment slot number (0 weapon, 1 armor, 2 to 4
                    // accessories), which PopItem uses to pick the array to clear.
                    PopItem(type, elementIndex, listIndex);
                    break;
                #endregion
                default:

                    DoubleTabListElement(type, elementIndex);
                    break;
            }
        }
        else if (ListCallerType.Inven == callerType)
        {
            switch(type)
            {
                #region ItemWeapon
                case ListElementType.ItemWeaponSword:
                case ListElementType.ItemWeaponKnight:
                case ListElementType.ItemWeaponBerserker:
                case ListElementType.ItemWeaponArcher:
                case ListElementType.ItemWeaponWizard:
                case ListElementType.ItemWeaponMage:
                case ListElementType.ItemWeaponAssasin:
                    SwapItemInvenToSlot(type, elementIndex, listIndex, 0);
                    break;
                #endregion
                #region ItemArmor
                case ListElementType.ItemArmorHeavy:
                case ListElementType.ItemArmorLight:
                case ListElementType.ItemArmorRobe:
                    SwapItemInvenToSlot(type, elementIndex, listIndex, 1);
                    break;
                #endregion
                #region ItemAcc
                case ListElementType.ItemAccessory:
                    // -1 makes SwapItemInvenToSlot ask the profile for the mercenary's empty
                    // accessory slot.
                    SwapItemInvenToSlot(type, elementIndex, listIndex, -1);
                    break;
                #endregion
                #region SkillCase
                case ListElementType.SkillSwordman:
                case ListElementType.SkillKnight:
                case ListElementType.SkillBerserker:
                case ListElementType.SkillArcher:
                case ListElementType.SkillWizard:
                case ListElementType.SkillMage:
                case ListElementType.SkillAssasin:
                case ListElementType.SkillPassive:
                    // Skills in the inventory cannot be equipped by double tap. The method returns
                    // early, skipping the highlight reset and the tab check below.
                    _dragMutex = false;
                    return;
                #endregion
                default:
                    DoubleTabListElement(type, elementIndex);
                    break;
            }
        }
        else
        {
            DoubleTabListElement(type, elementIndex);
        }
        // Runs for every path except the inventory skill case, so the tapped element loses its
        // highlight after the action.
        elementRendererSet.mainSelectRenderer.visible = false;
        CheckTabState(type);
        _dragMutex = false;
    }

	/// <summary>
	/// Mercenary double taps: an entry member is removed from the line-up, and an owned mercenary
	/// is inserted into the first empty entry slot. Any other type returns before the vacancy
	/// check.
	/// </summary>
	public override void        DoubleTabListElement(ListElementType type, int index)
	{
		switch (type)
		{
			#region Mercenaries
            case ListElementType.MercenaryEntry:
                RemoveMercFormEntry(type, index);
                break;
            case ListElementType.MercenaryOwn:
                InsertMercToEntry(type, index, -1);
				break;
			#endregion
            default:
                return;
		}

        // Re-evaluates the owned-mercenary list after the line-up changed.
        _barrackInvenDialog.CheckOwnMercVacant();
    }

    private BarrackDropHandlerType      GetResponsibleDialog(Vector3 position)
    {
        // Drop positions arrive in world x; subtracting the camera's current x puts them in the
        // same space as the stored rectangles. Tests run in a fixed order, so where rectangles
        // overlap the entry area wins, then item slots, then the inventory.
        position = new Vector3(position.x - CameraUtil.instance.CurrentPositionX(), position.y);

        if (_mercEntryRect.Contains(position))
        {
            return BarrackDropHandlerType.MercEntry;
        }

        if (_itemSlotRect.Contains(position))
        {
            return BarrackDropHandlerType.ItemSlot;

        }

        if (_invenRect.Contains(position))
        {
            return BarrackDropHandlerType.Inventory;
        }

        return BarrackDropHandlerType.None;
    }

    /// <summary>
    /// Slot objects are named by their number, so the transform name is parsed as an int; a name
    /// that is not an integer makes int.Parse throw.
    /// </summary>
    private int GetEntrySlotNum(Transform transform)
    {
        return int.Parse(transform.name);
    }

    private int GetItemSlotNum(Transform transform)
    {
        return int.Parse(transform.name);
    }

    /// <summary>
    /// Equipment slots 2 to 4 are accessories, so subtracting 2 gives accessory slot 0 to 2. Weapon
    /// and armor slots give -2 and -1, which SwapAccSlotBySlot rejects.
    /// </summary>
    private int GetAccSlotNum(Transform transform)
    {
        int slotNum = int.Parse(transform.name) - 2;

        return slotNum;
    }

    /// <summary>
    /// Handles the end of a drag. Drops on objects not tagged "Dropable" are ignored; otherwise the
    /// target area and the source list together decide between equip, unequip, accessory reorder,
    /// bag reorder, line-up insert, reorder or removal. The drag highlight is hidden only when an
    /// action ran.
    /// </summary>
    public override void DropElement(ListCallerType callerType, Vector3 putPosition, Transform putAreaTransform, CRListItemData listItemData, int listIndex, CRListElement selectElementRendererSet)
    {
        // Non-droppable targets end the drag with nothing changed.
        if (putAreaTransform.tag != "Dropable")
        {
            _dragMutex = false;
            return;
        }

        BarrackDropHandlerType handlerType = GetResponsibleDialog(putPosition);
        switch (handlerType)
        {
            #region ItemSlot
            case BarrackDropHandlerType.ItemSlot:
                if (ListCallerType.Inven == callerType)
                {
                    // Items can be dropped on equipment slots only while the item tab is showing.
                    if (0 == _barrackInvenDialog.tabDialog.currentSelectedTab)
                    {
                        switch (listItemData.elementType)
                        {
                            #region ItemAccessory
                            case ListElementType.ItemAccessory:
                                // The accessory slot number is the equipment slot number minus 2,
                                // the same mapping as GetAccSlotNum. The highlight is hidden here
                                // even when the swap returns false.
                                SwapItemInvenToSlot(listItemData.elementType, listItemData.index, listIndex, GetItemSlotNum(putAreaTransform) - 2);
                                DropHandleEnd(selectElementRendererSet.mainSelectRenderer);
                                break;
                            #endregion
                            #region item weapon and armor
                            case ListElementType.ItemWeaponSword:
                            case ListElementType.ItemWeaponKnight:
                            case ListElementType.ItemWeaponBerserker:
                            case ListElementType.ItemWeaponArcher:
                            case ListElementType.ItemWeaponWizard:
                            case ListElementType.ItemWeaponMage:
                            case ListElementType.ItemWeaponAssasin:
                            case ListElementType.ItemArmorHeavy:
                            case ListElementType.ItemArmorLight:
                            case ListElementType.ItemArmorRobe:
                                
                                // A weapon or armor equips only if the target slot number matches
                                // its kind (0 or 1) and the class and duplication checks pass.
                                // Otherwise the dragged element keeps its highlight.
                                if (SwapItemInvenToSlot(listItemData.elementType, listItemData.index, listIndex, GetItemSlotNum(putAreaTransform)))
                                {
                                    DropHandleEnd(selectElementRendererSet.mainSelectRenderer);
									CheckChangeItem();
                                }
                                break;
                            #endregion
                            default:
                                break;
                        }
                    }
                }
                else if (ListCallerType.Slot == callerType)
                {
                    switch (listItemData.elementType)
                    {
                        #region ItemAccessory
                        case ListElementType.ItemAccessory:
                            // Reorders accessories between slots of the same mercenary; listIndex
                            // is the source equipment slot, so minus 2 gives its accessory number.
                            SwapAccSlotBySlot(listIndex - 2, GetAccSlotNum(putAreaTransform));
                            DropHandleEnd(selectElementRendererSet.mainSelectRenderer);
                            break;
                        #endregion
                        default:
                            break;
                    }
                }
                break;
            #endregion
            #region MercEntry
            case BarrackDropHandlerType.MercEntry:

                if (ListCallerType.Inven == callerType)
                {
                    // Only owned mercenaries dragged from the mercenary tab can be dropped into
                    // the line-up, at the slot number taken from the target's name.
                    if( _barrackInvenDialog.tabDialog.currentSelectedTab == 1 && listItemData.elementType == ListElementType.MercenaryOwn)
                    {
                        InsertMercToEntry(listItemData.elementType, listItemData.index, GetEntrySlotNum(putAreaTransform));
                        DropHandleEnd(selectElementRendererSet.mainSelectRenderer);
                        _barrackInvenDialog.CheckOwnMercVacant();
                    }
                }
                else if (ListCallerType.Slot == callerType)
                {
                    if (listItemData.elementType == ListElementType.MercenaryEntry)
                    {
                        int targetEntryNum = GetEntrySlotNum(putAreaTransform);

                        // Dropping an entry member on its own slot does nothing and keeps the
                        // highlight.
                        if (listIndex != targetEntryNum)
                        {
                            SwapMercInEntry(listIndex, targetEntryNum);

                            DropHandleEnd(selectElementRendererSet.mainSelectRenderer);
                        }
                    }
                }
                break;
            #endregion
            #region Inventory
            case BarrackDropHandlerType.Inventory:

                // On the item tab, slot items are unequipped into the bag and bag items are
                // reordered. On the mercenary tab, entry members are removed from the line-up.
                if (0 == _barrackInvenDialog.tabDialog.currentSelectedTab)
                {
                    if (ListCallerType.Slot == callerType)
                    {
                        switch (listItemData.elementType)
                        {
                            #region ItemCase
                            case ListElementType.ItemWeaponSword:
                            case ListElementType.ItemWeaponKnight:
                            case ListElementType.ItemWeaponBerserker:
                            case ListElementType.ItemWeaponArcher:
                            case ListElementType.ItemWeaponWizard:
                            case ListElementType.ItemWeaponMage:
                            case ListElementType.ItemWeaponAssasin:
                            case ListElementType.ItemArmorHeavy:
                            case ListElementType.ItemArmorLight:
                            case ListElementType.ItemArmorRobe:
                            case ListElementType.ItemAccessory:

                                // The target's on-page slot number is converted inside
                                // SwapItemSlotToInven through GetItemRealIndex.
                                if (SwapItemSlotToInven(listItemData.elementType, listItemData.index, listIndex, GetItemSlotNum(putAreaTransform)))
                                {
                                    DropHandleEnd(selectElementRendererSet.mainSelectRenderer);
									CheckChangeItem();
                                }
                                break;
                            #endregion
                        }

                    }
                    else if (ListCallerType.Inven == callerType)
                    {
                        int targetSlotNum = GetItemSlotNum(putAreaTransform);
                        int currentPageNum = _barrackInvenDialog.GetItemInvenCurrentPage();
                        int maxItemInAPage = _barrackInvenDialog.GetMaxItemInAPage();
                        // Turns the on-page slot into an absolute bag index; for example, slot 5
                        // on page 2 with 12 items per page gives 5 + 2 * 12 = 29.
                        targetSlotNum += (currentPageNum * maxItemInAPage);

                        SwapItemInvenByInven(listIndex, targetSlotNum);
                        DropHandleEnd(selectElementRendererSet.mainSelectRenderer);
                    }
                }
                else if(_barrackInvenDialog.tabDialog.currentSelectedTab == 1) 
                {
                    // Only entry members dragged out of the slot dialog are removed when dropped
                    // on the mercenary tab.
                    if( true == listItemData.elementType.Equals(ListElementType.MercenaryEntry) &&
						true == callerType.Equals(ListCallerType.Slot))
                    {
                        RemoveMercFormEntry(listItemData.elementType, listItemData.index);
                        DropHandleEnd(selectElementRendererSet.mainSelectRenderer);
                        _barrackInvenDialog.CheckOwnMercVacant();
                    }
                }
                break;
            #endregion
            default:
                break;
        }
        // Cleared for every handler branch, including drops that changed nothing.
        _dragMutex = false;
    }

    private void DropHandleEnd(EasyMotion2D.SpriteRenderer selectRenderer)
    {
        selectRenderer.visible = false;
    }

    /// <summary>
    /// Takes a mercenary out of the line-up, but only while more than one is entered, so the
    /// line-up is never left empty. The freed mercenary's applied abilities are released, and the
    /// selection moves to a slot that still holds someone.
    /// </summary>
    private void RemoveMercFormEntry(ListElementType type, int index)
    {
        if (1 < _gameManager.GetNumberOfEntryMercenary())
        {
            // PopEntry returns the slot the mercenary occupied.
            int releasedEntrySlotNumber = _gameManager.PopEntry((MercenaryId)index);
            _barrackSlotDialog.EntryUpdate();

            // If the freed slot is now empty, the selection moves to the slot EndNumOfEntry
            // returns; otherwise the same slot number is selected, now holding a different
            // mercenary.
            if (true == _gameManager.IsEmptyEntry(releasedEntrySlotNumber))
            {
                _barrackSlotDialog.SelectEntrySlot(_gameManager.EndNumOfEntry());
            }
            else
            {
                _barrackSlotDialog.SelectEntrySlot(releasedEntrySlotNumber);
            }

            SoundManager.instance.Play(EffectSoundId.Btn_03);


			// Abilities are released after the line-up change, for the mercenary that was removed
			// rather than the one now selected.
			BaseCharacterData mercenaryData = CharacterDataPool.instance.GetCharacterData((MercenaryId)index);
			mercenaryData.ReleaseWholeApplicationAbility();

			SendParamData(BarrackDescDataType.MercEntry);
        }
        else
        {
            // With only one mercenary entered, removal is refused and slot 0 is reselected.
            _barrackSlotDialog.SelectEntrySlot(0); 
			SendParamData(BarrackDescDataType.MercEntry);
        }

        _barrackInvenDialog.MercenaryListUpdate();
    }

    /// <summary>
    /// Swaps two line-up positions directly in the profile array. A drop on an empty slot is
    /// redirected to the slot EndNumOfEntry returns, so no empty slot ends up between entries.
    /// </summary>
    private void SwapMercInEntry(int srcSlotNum, int dstSlotNum)
    {
        // If that redirected slot is the source itself, there is nothing to swap and the method
        // returns before any sound or refresh.
        if (MercenaryId.None == _gameManager.currentProfile._entryMercenary[dstSlotNum])
        {
            dstSlotNum = _gameManager.EndNumOfEntry();
            if (dstSlotNum == srcSlotNum)
            {
                return;
            }
        }

        MercenaryId swapMerc         = _gameManager.currentProfile._entryMercenary[srcSlotNum];
        _gameManager.currentProfile._entryMercenary[srcSlotNum] = _gameManager.currentProfile._entryMercenary[dstSlotNum];
        _gameManager.currentProfile._entryMercenary[dstSlotNum] = swapMerc;
        SoundManager.instance.Play(EffectSoundId.Btn_03);
        _barrackSlotDialog.EntryUpdate();
        _barrackSlotDialog.SelectEntrySlot(dstSlotNum);
		SendParamData(BarrackDescDataType.MercEntry);
        _barrackInvenDialog.MercenaryListUpdate();
    }

    /// <summary>
    /// Puts an owned mercenary into a line-up slot. A negative dstIndex asks the profile for an
    /// empty slot, and any index above 3 is refused. Slots 2 and 3 beyond the last occupied slot
    /// are pulled back to the slot right after it; for example, with EndNumOfEntry returning 1, a
    /// drop on slot 3 lands in slot 2.
    /// </summary>
    private void InsertMercToEntry(ListElementType type, int index, int dstIndex)
    {
        if (0 > dstIndex)
        {
            dstIndex = _gameManager.GetEmptyEntrySlot();
        }
        else if (3 < dstIndex)
        {
            return;
        }
        else
        {
            if (1 < dstIndex)
            {
                int endEntrySlot = _gameManager.EndNumOfEntry();
                if(dstIndex > endEntrySlot)
                {
                    dstIndex = endEntrySlot + 1;
                }
            }
        }

        // A mercenary already in the target slot is replaced, so its applied abilities are
        // released first.
        MercenaryId releasedMercenaryId = _gameManager.currentProfile._entryMercenary[dstIndex];
        if (MercenaryId.None != releasedMercenaryId)
        {
            BaseCharacterData releasedMercenaryData = CharacterDataPool.instance.GetCharacterData(releasedMercenaryId);
            releasedMercenaryData.ReleaseWholeApplicationAbility();
        }
        _gameManager.SetEntryMerc(dstIndex, (MercenaryId)index);
        _barrackSlotDialog.EntryUpdate();
        // Clears the previous entry selection so the SelectEntrySlot call below starts from no
        // selection.
        ReleaseLastEntry();
        SoundManager.instance.Play(EffectSoundId.Btn_03);


        // The inserted mercenary's abilities are applied after SetEntryMerc has placed it in the
        // line-up.
        BaseCharacterData mercenaryData = CharacterDataPool.instance.GetCharacterData((MercenaryId)index);
        mercenaryData.SetWholeApplicationAbility();

        _barrackSlotDialog.SelectEntrySlot(dstIndex);
		SendParamData(BarrackDescDataType.MercEntry);
        _barrackInvenDialog.MercenaryListUpdate();
    }

	/// <summary>
	/// Unequips the item in equipment slot slotNum of the selected mercenary into the bag. When the
	/// bag is full, nothing changes: a notice popup opens, both list dialogs are deactivated and
	/// _returnable is turned off until PopupButtonDo handles OK.
	/// </summary>
	private void PopItem(ListElementType type, int index, int slotNum)
	{
        if (false == _gameManager.currentProfile.IsBagFull())
        {
            _gameManager.currentProfile.AddItem((ItemIndexType)index);
            // Slot numbers: 0 weapon, 1 armor, 2 to 4 accessory arrays 0 to 2. Any other value has
            // no case, so the item is added to the bag while the slot keeps it.
            switch (slotNum)
            {
                case 0:
                    _gameManager.currentProfile._mercenariesItemWeapon[(int)_selectedEntryMercenary] = ItemIndexType.None;
                    break;
                case 1:
                    _gameManager.currentProfile._mercenariesItemArmor[(int)_selectedEntryMercenary] = ItemIndexType.None;
                    break;
                case 2:
                    _gameManager.currentProfile._mercenariesItemAcc0[(int)_selectedEntryMercenary] = ItemIndexType.None;
                    break;
                case 3:
                    _gameManager.currentProfile._mercenariesItemAcc1[(int)_selectedEntryMercenary] = ItemIndexType.None;
                    break;
                case 4:
                    _gameManager.currentProfile._mercenariesItemAcc2[(int)_selectedEntryMercenary] = ItemIndexType.None;
                    break;
            }
            _barrackSlotDialog.SetEquips(_selectedEntryMercenary);
            _barrackInvenDialog.OwnItemListUpdate();

            // The returned item is highlighted only if its new bag position is on the page
            // currently shown.
            int viewPostion = _gameManager.currentProfile.GetLastItemIndex();
            if (true == _barrackInvenDialog.IsShowItemCurrentPage(viewPostion))
            {
                _barrackInvenDialog.SelectInvenItem(viewPostion);
            }
            SoundManager.instance.Play(EffectSoundId.Btn_03);
			CheckChangeItem();
        }
        else
        {
			// popupFloating and _returnable are set here and restored in PopupButtonDo.
			_gameManager.popupFloating = true;
            _barrackInvenDialog.SetActivate(false, true);
            _barrackSlotDialog.SetActivate(false, true);
            string notifyText = TextManager.GetText("MSG_Notify");
            string descText = TextManager.GetText("InventoryHasFull");
            string okText = TextManager.GetText("ButtonText_Ok");
            PopupDialogParamData popupParamData = new PopupDialogParamData(notifyText, descText, string.Empty, string.Empty, okText, string.Empty, CurrencyType.None);
            _popupDialog.SetText(popupParamData);
            _popupDialog.SetActivate(true, true);
            _returnable = false;
        }
	}

	/// <summary>
	/// Closes the bag-full popup on OK by reversing PopItem's changes: both dialogs are reactivated
	/// and _returnable and popupFloating are restored. Other button types are ignored.
	/// </summary>
	public override void PopupButtonDo(PopupButtonType type)
	{
		switch (type)
		{
			case PopupButtonType.Ok:
                // Assumes an element is still selected; _selectedElement is dereferenced without a
                // null check.
                _selectedElement.mainSelectRenderer.visible = false;
                _barrackInvenDialog.SetActivate(true, true);
                _barrackSlotDialog.SetActivate(true, true);
                _popupDialog.SetActivate(false, false);
                _returnable = true;
				_gameManager.popupFloating = false;
                break;
		}
	}

    /// <summary>
    /// Moves a bag item onto another bag position; equal positions do nothing.
    /// </summary>
    private void SwapItemInvenByInven(int srcSlotNum, int dstSlotNum)
    {
        if (srcSlotNum != dstSlotNum)
        {
            ItemIndexType srcItemIndex = _gameManager.currentProfile._ownItems[srcSlotNum];
            ItemIndexType dstItemIndex = _gameManager.currentProfile._ownItems[dstSlotNum];

            // Moving onto an empty position removes the item and adds it again, so it ends
            // wherever AddItem places it rather than at dstSlotNum.
            if (dstItemIndex == ItemIndexType.None)
            {
                _gameManager.currentProfile.RemoveItem(srcSlotNum);
                _gameManager.currentProfile.AddItem(srcItemIndex);
            }
            else
            {
                // Two occupied positions are swapped in place in the owned-items array.
                ItemIndexType switchWork          = _gameManager.currentProfile._ownItems[srcSlotNum];
                _gameManager.currentProfile._ownItems[srcSlotNum] = _gameManager.currentProfile._ownItems[dstSlotNum];
                _gameManager.currentProfile._ownItems[dstSlotNum] = switchWork;

            }

            SoundManager.instance.Play(EffectSoundId.Btn_03);
            _barrackInvenDialog.OwnItemListUpdate();

        }
    }

    /// <summary>
    /// Swaps the selected mercenary's items between two accessory slots (0 to 2). A negative
    /// destination means the drop hit the weapon or armor slot and is ignored; source and
    /// destination equal leaves the items unchanged.
    /// </summary>
    private void SwapAccSlotBySlot(int srcSlotNum, int dstSlotNum)
    {
        if (dstSlotNum < 0)
        {
            return;
        }

        ItemIndexType[] srcAccSlot = _gameManager.currentProfile.GetAccessorySlot(srcSlotNum);
        ItemIndexType[] dstAccSlot = _gameManager.currentProfile.GetAccessorySlot(dstSlotNum);

        // GetAccessorySlot returns a whole accessory array for all mercenaries, and only the
        // selected mercenary's column is exchanged.
        ItemIndexType changeWork = srcAccSlot[(int)_selectedEntryMercenary];
        srcAccSlot[(int)_selectedEntryMercenary] = dstAccSlot[(int)_selectedEntryMercenary];
        dstAccSlot[(int)_selectedEntryMercenary] = changeWork;

        _barrackSlotDialog.SetEquips(_selectedEntryMercenary);
        // Adds 2 back to turn the accessory number into the slot dialog's equipment slot number.
        _barrackSlotDialog.SelectItemSlot(dstSlotNum + 2);
        SoundManager.instance.Play(EffectSoundId.Btn_03);
		CheckChangeItem();
    }

    /// <summary>
    /// Handles a drag from equipment slot listIndex onto a bag position. An empty position receives
    /// the equipped item; an occupied one is swapped in only if that bag item suits the slot.
    /// Returns whether anything moved.
    /// </summary>
    private bool SwapItemSlotToInven(ListElementType type, int elementIndex, int listIndex, int targetIndex)
    {
        // Converts the on-page target slot into an index into _ownItems.
        targetIndex = _barrackInvenDialog.GetItemRealIndex(targetIndex);

        ItemIndexType dstItemIndex = _gameManager.currentProfile._ownItems[targetIndex];
        bool isSwaped = false;

        if (dstItemIndex == ItemIndexType.None)
        {
            // On an empty target the equipped item is added to the bag through AddItem, so it is
            // not placed at the target position itself.
            switch (listIndex)
            {
                case 0:
                    ItemIndexType[] mercenariesAllItemWeapon = _gameManager.currentProfile._mercenariesItemWeapon;
                    _gameManager.currentProfile.AddItem(mercenariesAllItemWeapon[(int)_selectedEntryMercenary]);
                    mercenariesAllItemWeapon[(int)_selectedEntryMercenary] = ItemIndexType.None;
                    SoundManager.instance.Play(EffectSoundId.Btn_03);
                    isSwaped = true;
                    break;
                case 1:
                    ItemIndexType[] mercenariesAllItemArmor = _gameManager.currentProfile._mercenariesItemArmor;
                    _gameManager.currentProfile.AddItem(mercenariesAllItemArmor[(int)_selectedEntryMercenary]);
                    mercenariesAllItemArmor[(int)_selectedEntryMercenary] = ItemIndexType.None;
                    SoundManager.instance.Play(EffectSoundId.Btn_03);
                    isSwaped = true;
                    break;
                case 2:
                    ItemIndexType[] mercenariesAllItemAccessory0 = _gameManager.currentProfile._mercenariesItemAcc0;
                    _gameManager.currentProfile.AddItem(mercenariesAllItemAccessory0[(int)_selectedEntryMercenary]);
                    mercenariesAllItemAccessory0[(int)_selectedEntryMercenary] = ItemIndexType.None;
                    SoundManager.instance.Play(EffectSoundId.Btn_03);
                    isSwaped = true;
                    break;
                case 3:
                    ItemIndexType[] mercenariesAllItemAccessory1 = _gameManager.currentProfile._mercenariesItemAcc1;
                    _gameManager.currentProfile.AddItem(mercenariesAllItemAccessory1[(int)_selectedEntryMercenary]);
                    mercenariesAllItemAccessory1[(int)_selectedEntryMercenary] = ItemIndexType.None;
                    SoundManager.instance.Play(EffectSoundId.Btn_03);
                    isSwaped = true;
                    break;
                case 4:
                    ItemIndexType[] mercenariesAllItemAccessory2 = _gameManager.currentProfile._mercenariesItemAcc2;
                    _gameManager.currentProfile.AddItem(mercenariesAllItemAccessory2[(int)_selectedEntryMercenary]);
                    mercenariesAllItemAccessory2[(int)_selectedEntryMercenary] = ItemIndexType.None;
                    SoundManager.instance.Play(EffectSoundId.Btn_03);
                    isSwaped = true;
                    break;
            }
            // The highlight then follows the item to the index GetLastItemIndex reports.
            if (true == isSwaped)
            {
                targetIndex = _gameManager.currentProfile.GetLastItemIndex();
            }
        }
        else
        {
			
            bool isEquipable = false;
			bool duplicatable = true;
            ClassType mercenaryClassType = _gameManager.GetClassType(_selectedEntryMercenary);
            isEquipable = CRItemData.IsEquipableItem(mercenaryClassType, dstItemIndex);
			ItemData dstItemData = CRItemData.GetItemData(dstItemIndex);
			// A positive duplicationCount limits how many copies one mercenary may wear. For
			// example, a limit of 1 with one copy already equipped blocks the swap; 0 skips the
			// check.
			if(0 < dstItemData.duplicationCount)
			{
				int duplicateCount = 0;
				BaseCharacterData mercenaryData = CharacterDataPool.instance.GetCharacterData(_selectedEntryMercenary);
				ItemData[] equippedItemData = mercenaryData.equippedItems;
				foreach (ItemData equippedItem in equippedItemData)
				{
					if( null != equippedItem &&
						equippedItem.id == dstItemData.id)
					{
						duplicateCount++;
					}
				}
				if(dstItemData.duplicationCount <= duplicateCount)
				{
					duplicatable = false;
				}
			}

            // The bag item must be usable by the mercenary's class, within its duplicate limit,
            // and of the category the source slot holds: Weapon for 0, Armor for 1, Accessory for
            // 2 to 4.
            if (true == isEquipable && true == duplicatable)
			{

                ItemCategoryType itemType = CRItemData.GetItemCategoryType(dstItemIndex);

                switch (listIndex)
                {
                    case 0:
                        if (ItemCategoryType.Weapon == itemType)
                        {
                            ItemIndexType[] mercenariesAllItemWeapon = _gameManager.currentProfile._mercenariesItemWeapon;
                            ItemIndexType changeItem = mercenariesAllItemWeapon[(int)_selectedEntryMercenary];
                            mercenariesAllItemWeapon[(int)_selectedEntryMercenary] = dstItemIndex;
                            // The previously equipped item, possibly None, is written into the
                            // exact bag position the bag item came from.
                            _gameManager.currentProfile._ownItems[targetIndex] = changeItem;
                            SoundManager.instance.Play(EffectSoundId.Btn_03);
                            isSwaped = true;
                        }
                        break;
                    case 1:
                        if (ItemCategoryType.Armor == itemType)
                        {
                            ItemIndexType[] mercenariesAllItemArmor = _gameManager.currentProfile._mercenariesItemArmor;
                            ItemIndexType changeItem = mercenariesAllItemArmor[(int)_selectedEntryMercenary];
                            mercenariesAllItemArmor[(int)_selectedEntryMercenary] = dstItemIndex;
                            _gameManager.currentProfile._ownItems[targetIndex] = changeItem;
                            SoundManager.instance.Play(EffectSoundId.Btn_03);
                            isSwaped = true;
                        }
                        break;
                    case 2:
                        if (ItemCategoryType.Accessory == itemType)
                        {
                            ItemIndexType[] mercenariesAllItemAccessory0 = _gameManager.currentProfile._mercenariesItemAcc0;
                            ItemIndexType changeItem = mercenariesAllItemAccessory0[(int)_selectedEntryMercenary];
                            mercenariesAllItemAccessory0[(int)_selectedEntryMercenary] = dstItemIndex;
                            _gameManager.currentProfile._ownItems[targetIndex] = changeItem;
                            SoundManager.instance.Play(EffectSoundId.Btn_03);
                            isSwaped = true;
                        }
                        break;
                    case 3:
                        if (ItemCategoryType.Accessory == itemType)
                        {
                            ItemIndexType[] mercenariesAllItemAccessory1 = _gameManager.currentProfile._mercenariesItemAcc1;
                            ItemIndexType changeItem = mercenariesAllItemAccessory1[(int)_selectedEntryMercenary];
                            mercenariesAllItemAccessory1[(int)_selectedEntryMercenary] = dstItemIndex;
                            _gameManager.currentProfile._ownItems[targetIndex] = changeItem;
                            SoundManager.instance.Play(EffectSoundId.Btn_03);
                            isSwaped = true;
                        }
                        break;
                    case 4:
                        if (ItemCategoryType.Accessory == itemType)
                        {
                            ItemIndexType[] mercenariesAllItemAccessory2 = _gameManager.currentProfile._mercenariesItemAcc2;
                            ItemIndexType changeItem = mercenariesAllItemAccessory2[(int)_selectedEntryMercenary];
                            mercenariesAllItemAccessory2[(int)_selectedEntryMercenary] = dstItemIndex;
                            _gameManager.currentProfile._ownItems[targetIndex] = changeItem;
                            SoundManager.instance.Play(EffectSoundId.Btn_03);
                            isSwaped = true;
                        }
                        break;
                }
            }
        }

        if (true == isSwaped)
        {
            _barrackSlotDialog.SetEquips(_selectedEntryMercenary);
            _barrackInvenDialog.OwnItemListUpdate();
            _barrackInvenDialog.SelectInvenItem(targetIndex);
			CheckChangeItem();
		}
        return isSwaped;
    }
	
    /// <summary>
    /// Equips bag item elementIndex (at bag position listIndex) into equipment target targetIndex:
    /// 0 for weapons, 1 for armor, or an accessory slot 0 to 2. A negative target picks the
    /// mercenary's empty accessory slot. The duplicate limit is checked first, then the class.
    /// Returns whether the item was equipped.
    /// </summary>
    private bool SwapItemInvenToSlot(ListElementType type, int elementIndex, int listIndex, int targetIndex)
    {
		ItemData dstItemData = CRItemData.GetItemData((ItemIndexType)elementIndex);
		// Same duplicate rule as in SwapItemSlotToInven; an item at its limit is refused before
		// any change.
		if(0 < dstItemData.duplicationCount)
		{
			int duplicateCount = 0;
			BaseCharacterData mercenaryData = CharacterDataPool.instance.GetCharacterData(_selectedEntryMercenary);
			ItemData[] equippedItemData = mercenaryData.equippedItems;
			foreach (ItemData equippedItem in equippedItemData)
			{
				if( null != equippedItem &&
					equippedItem.id == dstItemData.id)
				{
					duplicateCount++;
				}
			}
			if(dstItemData.duplicationCount <= duplicateCount)
			{
				return false;
			}
		}
		bool isSwaped = false;
        int matchIndex = -1;

        if (CRItemData.IsEquipableItem(_gameManager.GetClassType(_selectedEntryMercenary), (ItemIndexType)elementIndex))
		{
            // Negative only on the double-tap path; weapons and armor then fail their slot checks
            // below, while accessories use the returned slot.
            if (0 > targetIndex)
            {
                targetIndex = _gameManager.currentProfile.GetEmptyAccessorySlotNum((int)_selectedEntryMercenary);
            }

            switch (type)
            {
                case ListElementType.ItemWeaponSword:
                case ListElementType.ItemWeaponKnight:
                case ListElementType.ItemWeaponBerserker:
                case ListElementType.ItemWeaponArcher:
                case ListElementType.ItemWeaponWizard:
                case ListElementType.ItemWeaponMage:
                case ListElementType.ItemWeaponAssasin:
                    // A weapon equips only when the target is slot 0; a drop elsewhere leaves
                    // isSwaped false.
                    if (0 == targetIndex)
                    {
                        ItemIndexType switchWork = _gameManager.currentProfile._mercenariesItemWeapon[(int)_selectedEntryMercenary];

                        _gameManager.currentProfile._mercenariesItemWeapon[(int)_selectedEntryMercenary] = (ItemIndexType)elementIndex;
                        // RemoveItem takes a second argument of false when the slot held an item,
                        // and the one-argument overload when it was empty.
                        if (switchWork == ItemIndexType.None)
                        {
                            _gameManager.currentProfile.RemoveItem(listIndex);
                        }
                        else
                        {
                            _gameManager.currentProfile.RemoveItem(listIndex, false);
                        }
                        SoundManager.instance.Play(EffectSoundId.Btn_03);

                        // Puts the old equipment back into the bag; this call also runs when the
                        // slot was empty and switchWork is None.
                        _gameManager.currentProfile.AddItem(switchWork);
                        matchIndex = 0;
                        isSwaped = true;
                    }

                    break;
                case ListElementType.ItemArmorHeavy:
                case ListElementType.ItemArmorLight:
                case ListElementType.ItemArmorRobe:
                    if (1 == targetIndex)
                    {
                        ItemIndexType switchWork = _gameManager.currentProfile._mercenariesItemArmor[(int)_selectedEntryMercenary];

                        _gameManager.currentProfile._mercenariesItemArmor[(int)_selectedEntryMercenary] = (ItemIndexType)elementIndex;
                        if (switchWork == ItemIndexType.None)
                        {
                            _gameManager.currentProfile.RemoveItem(listIndex);
                        }
                        else
                        {
                            _gameManager.currentProfile.RemoveItem(listIndex, false);
                        }
                        SoundManager.instance.Play(EffectSoundId.Btn_03);

                        _gameManager.currentProfile.AddItem(switchWork);
                        matchIndex = 1;
                        isSwaped = true;
                    }

                    break;
                case ListElementType.ItemAccessory:
                    // Accessories are not restricted by target number here; targetIndex selects
                    // which accessory array receives the item.
                    ItemIndexType[] accSlot = _gameManager.currentProfile.GetAccessorySlot(targetIndex);
                    ItemIndexType switchWorklast = accSlot[(int)_selectedEntryMercenary];

                    accSlot[(int)_selectedEntryMercenary] = (ItemIndexType)elementIndex;

                    if (switchWorklast == ItemIndexType.None)
                    {
                        _gameManager.currentProfile.RemoveItem(listIndex);
                    }
                    else
                    {
                        _gameManager.currentProfile.RemoveItem(listIndex, false);
                    }
                    SoundManager.instance.Play(EffectSoundId.Btn_03);

                    _gameManager.currentProfile.AddItem(switchWorklast);
                    // Converts the accessory number back to the slot dialog's numbering (2 to 4)
                    // for the highlight.
                    matchIndex = targetIndex + 2;
                    isSwaped = true;

                    break;
            }

            if (true == isSwaped)
            {
                _barrackSlotDialog.SetEquips(_selectedEntryMercenary);
                _barrackInvenDialog.OwnItemListUpdate();
                _barrackSlotDialog.SelectItemSlot(matchIndex);
				CheckChangeItem();
			}
        }
		else
		{
			// Logs only; nothing changes and false is returned.
			CRLog.Error("Unequipable");
		}
       
        return isSwaped;
    }
	
	/// <summary>
	/// Runs every hired mercenary's own change check after any equipment change. Special-equipment
	/// achievements are checked only for the mercenary currently selected.
	/// </summary>
	private void CheckChangeItem()
	{
		bool[] hired = _gameManager.currentProfile._mercenariesHired;
		for (int count = 0; count < hired.Length; ++count)
		{
			if (hired[count] == true)
			{
				BaseCharacterData mercenaryData = CharacterDataPool.instance.GetCharacterData((MercenaryId)count);
				mercenaryData.CheckChangeItem();

				// Hired flags are indexed by mercenary id value, the same numbering cast from
				// _selectedEntryMercenary.
				if (count == (int)_selectedEntryMercenary)
				{
                    AchievementManager.instance.CheckSpecialEquipment(mercenaryData);
				}
			}
		}
	}



    /// <summary>
    /// Reactivates the three panels, refreshes money, items and mercenaries, turns their listeners
    /// on and resets the inventory. It then reselects entry slot 0 with its description, keeps the
    /// popup inactive and gives the town back button first touch priority.
    /// </summary>
    protected override void ShowUI()
    {
        _barrackDescrptionDialog.selfTransform.gameObject.SetActiveRecursively(true);
        _barrackInvenDialog.selfTransform.gameObject.SetActiveRecursively(true);
        _barrackSlotDialog.selfTransform.gameObject.SetActiveRecursively(true);

        _barrackInvenDialog.UpdateMoney();
        _barrackInvenDialog.OwnItemListUpdate();
        _barrackInvenDialog.MercenaryListUpdate();
        _barrackInvenDialog.ActivateListener(true);
        _barrackSlotDialog.ActivateListener(true);
        // Reset before the slot selection, so the screen always reopens on the first entry.
        _barrackInvenDialog.ResetComponents();
        _barrackSlotDialog.SelectEntrySlot(0);
        SendParamData(BarrackDescDataType.MercEntry);
        _popupDialog.selfTransform.gameObject.SetActiveRecursively(false);
        _commonTouchInterface.priorityOne = _townSceneController.backButtonTransform;
    }

    /// <summary>
    /// Checks the entry-count achievement, then turns off listeners and deactivates every panel.
    /// Each dialog is guarded by a null check, so this can run after ReleaseSelf has cleared them.
    /// </summary>
    public override void HideUI()
    {

        AchievementManager.instance.CheckMercenaryEntriedCount();
        if (null != _barrackInvenDialog)
        {
            _barrackInvenDialog.ActivateListener(false);
            _barrackInvenDialog.selfTransform.gameObject.SetActiveRecursively(false);
        }

        if (null != _barrackSlotDialog)
        {
            _barrackSlotDialog.ActivateListener(false);
            _barrackSlotDialog.selfTransform.gameObject.SetActiveRecursively(false);
        }

        if (null != _barrackDescrptionDialog)
        {
            _barrackDescrptionDialog.selfTransform.gameObject.SetActiveRecursively(false);
        }

		if (null != _popupDialog)
		{
			_popupDialog.selfTransform.gameObject.SetActiveRecursively(false);
		}

        // Clears the touch priority that ShowUI gave to the back button.
        _commonTouchInterface.priorityOne = null;
    }
}
