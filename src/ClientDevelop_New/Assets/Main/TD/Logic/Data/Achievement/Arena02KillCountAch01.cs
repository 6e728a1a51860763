/*
 * Concrete Arena02 kill-count achievement that only supplies data: Init sets its id, title key and
 * serialized currency reward before the base kill-count setup, and ReleaseSelf clears the reward
 * after the base release.
 */
using UnityEngine;

/// <summary>
/// Arena02KillCountAch01.
/// </summary>
[System.Serializable]
public sealed class Arena02KillCountAch01 : BaseArena02KillCountAchievement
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
		_id = AchievementId.Arena02KillCountAch01;
		_titleKey = "Arena02KillCountAch01";
		_baseReward = _reward;
		_reward.Init();
		// Runs last, so the base setup already sees the id, title key and reward assigned above.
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
