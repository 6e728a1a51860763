/*
 * Concrete item-collection achievement for Unique armor with a currency reward: Init stores id,
 * title key, grade, category and reward ahead of the base setup, ReleaseSelf drops the reward
 * after the base release, and GetDescription returns its fixed localized text.
 */
using UnityEngine;

/// <summary>
/// ItemCollectionAch02.
/// </summary>
[System.Serializable]
public sealed class ItemCollectionAch02 : BaseItemCollectionAchievement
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
		_id = AchievementId.ItemCollectionAch02;
		_titleKey = "ItemCollectionAch02";
		// Same grade as ItemCollectionAch01 but ItemCategoryType.Armor; both fields must be in
		// place before base.Init().
		_grade = ItemGradeType.Unique;
		_category = ItemCategoryType.Armor;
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
		// Returned unformatted, so any target shown to the player must already be part of the
		// ItemCollectionAch02_D text.
		string key			= "ItemCollectionAch02_D";
		string description	= TextManager.GetText(key);
		return description;
	}
}
