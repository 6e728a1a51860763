/*
 * Concrete achievement-count achievement that only supplies data: Init fills in its AchievementId,
 * title text key and inspector-serialized currency reward, initialises that reward and then runs
 * the shared base setup, while ReleaseSelf runs the base release before dropping the reward
 * reference.
 */
using UnityEngine;

/// <summary>
/// AchievementCountAch02.
/// </summary>
[System.Serializable]
public sealed class AchievementCountAch02 : BaseAchievementCountAchievement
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
		_id = AchievementId.AchievementCountAch02;
		_titleKey = "AchievementCountAch02";
		// _baseReward and _reward now refer to the same reward object, so the base class works
		// with the reward configured in the inspector.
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
}
