/*
 * Concrete item-collection achievement for Unique weapons with an item-availability reward: Init
 * stores id, title key, grade, category and reward before the base setup, ReleaseSelf nulls the
 * reward after the base release, and GetDescription returns its fixed localized text.
 */
using UnityEngine;

/// <summary>
/// ItemCollectionAch01.
/// </summary>
[System.Serializable]
public sealed class ItemCollectionAch01 : BaseItemCollectionAchievement
{
	//=========================================================================
	//	Constant
	//=========================================================================
	//---------------------------------------
	//	SerializeField
	//---------------------------------------
	[SerializeField]
	ItemAvailableReward	_reward;

	//=========================================================================
	//	Init / Release
	//=========================================================================
	//---------------------------------------
	//	Init
	//---------------------------------------
	public override void Init()
	{
		_id = AchievementId.ItemCollectionAch01;
		_titleKey = "ItemCollectionAch01";
		// The (Unique, Weapon) pair is what sets this achievement apart from its siblings; both
		// fields are set before base.Init().
		_grade = ItemGradeType.Unique;
		_category = ItemCategoryType.Weapon;
		_baseReward = _reward;
		_reward.Init();
		base.Init();
	}
	//---------------------------------------
	//	ReleaseSelf
	//---------------------------------------
	public override void ReleaseSelf()
	{
		base.ReleaseSelf();
		
		_reward = null;
	}
	//=========================================================================
	//	Functions
	//=========================================================================
	//---------------------------------------
	//	GetDescription
	//---------------------------------------
	protected override string GetDescription()
	{
		// Key is the title key plus _D; no count or item name is formatted in.
		string key			= "ItemCollectionAch01_D";
		string description	= TextManager.GetText(key);
		return description;
	}
}
