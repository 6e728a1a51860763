/*
 * Concrete special-clear achievement that needs more than one entered mercenary with exactly one
 * still alive: CheckAchievement walks the entry array, counting non-null controllers and those
 * whose IsAlive() is true, and on a match stores Clear through GameManager and reports 100 percent
 * to GameCenterAdaptor. Unlike the other special-clear checks it does not look at the scene
 * number.
 */
using UnityEngine;

/// <summary>
/// SpecialClearAch04.
/// </summary>
[System.Serializable]
public sealed class SpecialClearAch04 : BaseSpecialClearAchievement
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
		_id = AchievementId.SpecialClearAch04;
		_titleKey = "SpecialClearAch04";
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
		string description = TextManager.GetText("SpecialClearAch04_D");
		return description;
	}
	//---------------------------------------
	//	CheckAchievement
	//---------------------------------------
	public override AchievementStateType CheckAchievement(CharacterBehaviorController[] entry)
	{
		// 未クリア
		if (AchievementStateType.Close == _achievementState)
		{
			int entryCount = 0;
			int aliveCount = 0;
			// Empty slots are null and count toward neither total; IsAlive() is asked only of
			// present controllers.
			for (int loop = 0, max = entry.Length; loop < max; loop++)
			{
				CharacterBehaviorController behavior = entry[loop];
				if (null != behavior)
				{
					entryCount++;
					if (behavior.IsAlive())
					{
						aliveCount++;
					}
				}
			}

			// E.g. four entered with one alive clears; a single entered survivor gives entryCount
			// 1 and does not; none alive does not either.
			if (1 < entryCount && 1 == aliveCount)
			{
				_achievementState = AchievementStateType.Clear;
				GameManager.instance.SetAchievementState(_id, _achievementState);
				GameCenterAdaptor.instance.UpdateAchievement(_id, 100.0f);
			}
		}
		return _achievementState;
	}
}
