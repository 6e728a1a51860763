/*
 * Second Inanna kill-count achievement: the same data-only setup as the first, with its own id,
 * title key and serialized currency reward, followed by the base Init; ReleaseSelf nulls the
 * reward after the base release.
 */
using UnityEngine;

/// <summary>
/// InannaKillCountAch02.
/// </summary>
[System.Serializable]
public sealed class InannaKillCountAch02 : BaseInannaKillCountAchievement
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
		_id = AchievementId.InannaKillCountAch02;
		_titleKey = "InannaKillCountAch02";
		// Both fields hold one reward object, so changes made through either are visible through
		// the other.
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
