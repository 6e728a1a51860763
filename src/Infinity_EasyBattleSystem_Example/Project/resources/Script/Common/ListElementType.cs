/*
 * List element kinds numbered contiguously from None (0) to SkillPassive (24), grouped as
 * mercenary, achievement, item and skill entries.
 */
using UnityEngine;

public enum ListElementType
{
	None = 0,
	MercenaryEntry,
	MercenaryOwn,
	MercenaryHireList,
	SefirahBuyList,

	Achievement,

	/// <summary>
	/// Item kinds start at 6; weapons fill 6 to 12.
	/// </summary>
	ItemWeaponSword,
	ItemWeaponKnight,
	ItemWeaponBerserker,
	ItemWeaponArcher,
	ItemWeaponWizard,
	ItemWeaponMage,
	ItemWeaponAssasin,

	ItemArmorHeavy,
	ItemArmorLight,
	ItemArmorRobe,
	
	ItemAccessory,
	
	SkillSwordman,
	SkillKnight,
	SkillBerserker,
	SkillArcher,
	SkillWizard,
	SkillMage,
	SkillAssasin,
	
	SkillPassive,
}
