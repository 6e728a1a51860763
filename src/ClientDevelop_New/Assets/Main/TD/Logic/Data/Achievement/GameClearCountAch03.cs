/*
 * Concrete game-clear count achievement driven by the saved _arena02ClearCount: Init sets id,
 * title key and currency reward before the base setup, ReleaseSelf drops the reward afterwards,
 * and CheckAchievement passes the saved counter to the shared CheckCount and returns its state.
 */
using UnityEngine;

/// <summary>
/// GameClearCountAch03.
/// </summary>
[System.Serializable]
public sealed class GameClearCountAch03 : BaseGameClearCountAchievement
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
		_id = AchievementId.GameClearCountAch03;
		_titleKey = "GameClearCountAch03";
		_baseReward = _reward;
		// The reward's own Init runs before base.Init(), so it has been initialised by the time
		// the base setup executes.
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
		// The description is fixed text; the target count is not inserted.
		string description = TextManager.GetText("GameClearCountAch03_D");
		return description;
	}
	//---------------------------------------
	//	CheckAchievement
	//---------------------------------------
	public override AchievementStateType CheckAchievement()
	{
		// Taken from GameManager.commonSaveData rather than currentProfile, the same store that
		// holds the Inanna scenario clear counter.
		int currentClearCount	= GameManager.instance.commonSaveData._arena02ClearCount;
		return CheckCount(currentClearCount);
	}
}
