/*
 * Concrete Oculus kill-count achievement: Init sets id, title key and currency reward, initialises
 * the reward and hands over to base Init, and ReleaseSelf drops the reward once the base release
 * has run.
 */
using UnityEngine;

/// <summary>
/// OculusKillCountAch02.
/// </summary>
[System.Serializable]
public sealed class OculusKillCountAch02 : BaseOculusKillCountAchievement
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
		_id = AchievementId.OculusKillCountAch02;
		_titleKey = "OculusKillCountAch02";
		_baseReward = _reward;
		_reward.Init();
		// Called after the subclass fields so the base setup works with this achievement's id,
		// title key and reward.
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
