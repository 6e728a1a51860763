/*
 * Concrete Haures kill-count achievement: Init puts its id, title key and serialized currency
 * reward in place and initialises the reward before the base kill-count setup, and ReleaseSelf
 * nulls the reward after the base release.
 */
using UnityEngine;

/// <summary>
/// HauresKillCountAch02.
/// </summary>
[System.Serializable]
public sealed class HauresKillCountAch02 : BaseHauresKillCountAchievement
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
		_id = AchievementId.HauresKillCountAch02;
		_titleKey = "HauresKillCountAch02";
		_baseReward = _reward;
		_reward.Init();
		// Called last so the fields above are already assigned when the base setup runs.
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
