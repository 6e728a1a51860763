/*
 * Concrete level-up achievement: Init sets its id, title key and serialized currency reward and
 * initialises the reward before handing over to the base Init, and ReleaseSelf nulls the reward
 * after the base release.
 */
using UnityEngine;

/// <summary>
/// LevelUpAch02.
/// </summary>
[System.Serializable]
public sealed class LevelUpAch02 : BaseLevelUpAchievement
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
		_id = AchievementId.LevelUpAch02;
		_titleKey = "LevelUpAch02";
		_baseReward = _reward;
		_reward.Init();
		// The base Init runs after all subclass fields are assigned, so those values are in place
		// when it executes.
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
