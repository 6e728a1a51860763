/*
 * Next monster kill-count achievement, same shape as MonsterKillCountAch08: Init assigns its own
 * id, title key and currency reward, initialises the reward, then calls base Init; ReleaseSelf
 * nulls the reward after the base release.
 */
using UnityEngine;

/// <summary>
/// MonsterKillCountAch09.
/// </summary>
[System.Serializable]
public sealed class MonsterKillCountAch09 : BaseMonsterKillCountAchievement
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
		_id = AchievementId.MonsterKillCountAch09;
		_titleKey = "MonsterKillCountAch09";
		// _baseReward now refers to the same reward object the inspector configured for this
		// class.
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
