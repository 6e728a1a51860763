/*
 * Concrete special-equipment achievement won when one mercenary has every equipment slot filled
 * with Unique-grade items: CheckAchievement, given a character's data, skips characters with
 * MercenaryId.None, scans equippedItems and on success stores Clear via GameManager and reports
 * 100 percent to GameCenterAdaptor. Init and ReleaseSelf handle id, title key and currency reward
 * as in the other achievements.
 */
using UnityEngine;

/// <summary>
/// SpecialEquipmentAch01.
/// </summary>
[System.Serializable]
public sealed class SpecialEquipmentAch01 : BaseSpecialEquipmentAchievement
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
		_id = AchievementId.SpecialEquipmentAch01;
		_titleKey = "SpecialEquipmentAch01";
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
	protected override string GetDescription()
	{
		string description = TextManager.GetText("SpecialEquipmentAch01_D");
		return description;
	}
	//---------------------------------------
	//	CheckAchievement
	//---------------------------------------
	public override AchievementStateType CheckAchievement(BaseCharacterData characterData)
	{
		// 未クリア
		if (AchievementStateType.Close == _achievementState)
		{
			// 遊撃兵
			if (MercenaryId.None == characterData.mercenaryId)
			{
				// Such characters return the current state untouched, so the achievement stays
				// Close.
				return _achievementState;
			}

			// 全ての装備がユニークならクリア
			ItemData[] equippedItems = characterData.equippedItems;
			int equippedItemLength = equippedItems.Length;
			// Starts true so the loop only has to find one failing slot; an empty equippedItems
			// array leaves it true and clears the achievement.
			bool isClear = true;
			for (int loop = 0; loop < equippedItemLength; loop++)
			{
				// An empty slot fails just like a lower grade; e.g. four Unique items and one null
				// slot is not a clear.
				if (null == equippedItems[loop] || ItemGradeType.Unique != equippedItems[loop].gradeType)
				{
					isClear = false;
					break;
				}
			}

			if (isClear)
			{
				_achievementState = AchievementStateType.Clear;
				GameManager.instance.SetAchievementState(_id, _achievementState);
				GameCenterAdaptor.instance.UpdateAchievement(_id, 100.0f);
			}
		}
		return _achievementState;
	}
}
