/*
 * Concrete item-collection achievement for Legend weapons with a currency reward: Init records id,
 * title key, grade, category and reward before the base setup, ReleaseSelf nulls the reward after
 * the base release, and GetDescription returns fixed localized text.
 */
using UnityEngine;

/// <summary>
/// ItemCollectionAch03.
/// </summary>
[System.Serializable]
public sealed class ItemCollectionAch03 : BaseItemCollectionAchievement
{
	//=========================================================================
	//	Constant
	//=========================================================================
	//---------------------------------------
	//	SerializeField
	//---------------------------------------
	[SerializeField]
	CurrencyReward	_reward;

	//=========================================================================
	//	Init / Release
	//=========================================================================
	//---------------------------------------
	//	Init
	//---------------------------------------
	public override void Init()
	{
		_id = AchievementId.ItemCollectionAch03;
		_titleKey = "ItemCollectionAch03";
		// Legend grade with Weapon category: the same category as ItemCollectionAch01 but a
		// different grade; set before base.Init().
		_grade = ItemGradeType.Legend;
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
		// No formatting is applied, so the text key alone decides what the player reads.
		string key			= "ItemCollectionAch03_D";
		string description	= TextManager.GetText(key);
		return description;
	}
}
