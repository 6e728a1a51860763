/*
 * Concrete Kalrieon kill-count achievement: Init assigns its id, title key and serialized currency
 * reward, initialises that reward, then calls the base kill-count Init, and ReleaseSelf runs the
 * base release before nulling the reward.
 */
using UnityEngine;

/// <summary>
/// KalrieonKillCountAch02.
/// </summary>
[System.Serializable]
public sealed class KalrieonKillCountAch02 : BaseKalrieonKillCountAchievement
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
		_id = AchievementId.KalrieonKillCountAch02;
		_titleKey = "KalrieonKillCountAch02";
		_baseReward = _reward;
		_reward.Init();
		// Kept as the final step so every field above is assigned by the time the base setup runs.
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
