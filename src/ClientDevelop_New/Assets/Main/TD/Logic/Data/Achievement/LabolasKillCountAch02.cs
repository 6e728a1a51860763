/*
 * Concrete Labolas kill-count achievement with a currency reward: Init fills in id, title key and
 * reward, initialises the reward and then runs the base setup, and ReleaseSelf nulls the reward
 * after the base release.
 */
using UnityEngine;

/// <summary>
/// LabolasKillCountAch02.
/// </summary>
[System.Serializable]
public sealed class LabolasKillCountAch02 : BaseLabolasKillCountAchievement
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
		_id = AchievementId.LabolasKillCountAch02;
		_titleKey = "LabolasKillCountAch02";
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
		
		// Only this class's reference is cleared here; _baseReward still points at the reward
		// unless the base release clears it.
		_reward = null;
	}
}
