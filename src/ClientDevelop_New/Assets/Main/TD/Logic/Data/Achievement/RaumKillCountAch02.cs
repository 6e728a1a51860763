/*
 * Concrete Raum kill-count achievement that only provides data: its id, title key and serialized
 * currency reward are set in Init before the base setup, and the reward reference is dropped in
 * ReleaseSelf after the base release.
 */
using UnityEngine;

/// <summary>
/// RaumKillCountAch02.
/// </summary>
[System.Serializable]
public sealed class RaumKillCountAch02 : BaseRaumKillCountAchievement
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
		_id = AchievementId.RaumKillCountAch02;
		_titleKey = "RaumKillCountAch02";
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
		
		// Nulled after base.ReleaseSelf(), so _reward is still set while the base release runs.
		_reward = null;
	}
}
