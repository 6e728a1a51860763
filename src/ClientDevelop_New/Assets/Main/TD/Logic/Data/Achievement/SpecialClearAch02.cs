/*
 * Concrete special-clear achievement that becomes Clear when CheckAchievement sees the current
 * scene's mainNum at 11 and exactly one non-null controller in the entry array; it then stores the
 * state via GameManager and reports 100 percent to GameCenterAdaptor. Init and ReleaseSelf set up
 * and drop the id, title key and currency reward like the other achievements.
 */
using UnityEngine;

/// <summary>
/// SpecialClearAch02.
/// </summary>
[System.Serializable]
public sealed class SpecialClearAch02 : BaseSpecialClearAchievement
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
		_id = AchievementId.SpecialClearAch02;
		_titleKey = "SpecialClearAch02";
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
		string description = TextManager.GetText("SpecialClearAch02_D");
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
			GameSceneParamData	currentSceneData	= GameManager.instance.currentSceneData;
			// Fixed comparison value for mainNum; only a scene with mainNum 11 can clear this
			// achievement.
			int					LVG02Number			= 11;
			if (LVG02Number == currentSceneData.mainNum)
			{
				int entryCount = 0;
				// Counts occupied slots: [null, B, null, null] gives 1 and clears; [A, B, null,
				// null] gives 2 and does not.
				for (int loop = 0, max = entry.Length; loop < max; loop++)
				{
					CharacterBehaviorController behavior = entry[loop];
					if (null != behavior)
					{
						entryCount++;
					}
				}

				if (1 == entryCount)
				{
					// Once Clear, later calls skip the whole test and return the stored state.
					_achievementState = AchievementStateType.Clear;
					GameManager.instance.SetAchievementState(_id, _achievementState);
					GameCenterAdaptor.instance.UpdateAchievement(_id, 100.0f);
				}
			}
		}
		return _achievementState;
	}
}
