/*
 * Second Arena02 kill-count achievement, built the same way as the first: it assigns its own id,
 * title key and serialized currency reward in Init, hands over to the base setup, and nulls the
 * reward once the base release has run.
 */
using UnityEngine;

/// <summary>
/// Arena02KillCountAch02.
/// </summary>
[System.Serializable]
public sealed class Arena02KillCountAch02 : BaseArena02KillCountAchievement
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
		_id = AchievementId.Arena02KillCountAch02;
		_titleKey = "Arena02KillCountAch02";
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
