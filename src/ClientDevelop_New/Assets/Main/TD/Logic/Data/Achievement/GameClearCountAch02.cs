/*
 * Concrete game-clear count achievement driven by the saved _inannaScenarioClearCount and
 * rewarding an item unlock: Init sets id, title key and reward, initialising the reward with a
 * text key, then runs the base setup, and CheckAchievement passes the saved counter to CheckCount.
 */
using UnityEngine;

/// <summary>
/// GameClearCountAch02.
/// </summary>
[System.Serializable]
public sealed class GameClearCountAch02 : BaseGameClearCountAchievement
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
		_id = AchievementId.GameClearCountAch02;
		_titleKey = "GameClearCountAch02";
		_baseReward = _reward;
		// This ItemAvailableReward gets a text key argument, unlike the parameterless reward Init
		// calls in the other achievements.
		_reward.Init("Ach_R_ItemAvailable_GameClearCountAch02");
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
		// Plain localized text; no count is formatted into it.
		string description = TextManager.GetText("GameClearCountAch02_D");
		return description;
	}
	//---------------------------------------
	//	CheckAchievement
	//---------------------------------------
	public override AchievementStateType CheckAchievement()
	{
		// Read from commonSaveData rather than currentProfile, the source the entry-count base
		// uses.
		int currentClearCount	= GameManager.instance.commonSaveData._inannaScenarioClearCount;
		return CheckCount(currentClearCount);
	}
}
