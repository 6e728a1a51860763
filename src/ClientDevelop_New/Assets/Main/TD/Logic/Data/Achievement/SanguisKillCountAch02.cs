/*
 * Concrete Sanguis kill-count achievement: Init assigns id, title key and currency reward,
 * initialises the reward and calls the base kill-count Init, and ReleaseSelf calls the base
 * release before nulling the reward.
 */
using UnityEngine;

/// <summary>
/// SanguisKillCountAch02.
/// </summary>
[System.Serializable]
public sealed class SanguisKillCountAch02 : BaseSanguisKillCountAchievement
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
		_id = AchievementId.SanguisKillCountAch02;
		_titleKey = "SanguisKillCountAch02";
		// Shares the serialized reward object with the base class through _baseReward, so the base
		// uses the reward set in the inspector.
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
