/*
 * Concrete special-entry achievement for a line-up of four ranged mercenaries: CheckAchievement
 * reads the current profile's _entryMercenary ids, skips MercenaryId.None, looks up each mercenary
 * in CharacterDataPool and counts AttackRangeType.Range, and with exactly four stores Clear via
 * GameManager and reports 100 percent to GameCenterAdaptor. Init and ReleaseSelf set and drop id,
 * title key and currency reward as elsewhere.
 */
using UnityEngine;

/// <summary>
/// SpecialEntryAch03.
/// </summary>
[System.Serializable]
public sealed class SpecialEntryAch03 : BaseSpecialEntryAchievement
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
		_id = AchievementId.SpecialEntryAch03;
		_titleKey = "SpecialEntryAch03";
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
		string description = TextManager.GetText("SpecialEntryAch03_D");
		return description;
	}
	//---------------------------------------
	//	CheckAchievement
	//---------------------------------------
	public override AchievementStateType CheckAchievement()
	{
		// 未クリア
		if (AchievementStateType.Close == _achievementState)
		{
			int rangeCount = 0;
			SaveData profile = GameManager.instance.currentProfile;
			MercenaryId[] entryMercenaryIds = profile._entryMercenary;
			for (int loop = 0, max = entryMercenaryIds.Length; loop < max; loop++)
			{
				// Empty slots hold MercenaryId.None and are passed over without a data lookup.
				if (MercenaryId.None == entryMercenaryIds[loop])
				{
					continue;
				}
				// Only attackRangeType is consulted; each non-None id has to resolve to character
				// data because the result is used directly.
				if (AttackRangeType.Range == CharacterDataPool.instance.GetCharacterData(entryMercenaryIds[loop]).attackRangeType)
				{
					rangeCount++;
				}
			}

			// E.g. [Range, Range, Range, None] yields 3 and stays Close; four ranged entries clear
			// it.
			if (4 == rangeCount)
			{
				_achievementState = AchievementStateType.Clear;
				GameManager.instance.SetAchievementState(_id, _achievementState);
				GameCenterAdaptor.instance.UpdateAchievement(_id, 100.0f);
			}
		}
		return _achievementState;
	}
}
