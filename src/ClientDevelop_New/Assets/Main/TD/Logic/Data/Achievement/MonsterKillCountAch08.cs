/*
 * Concrete monster kill-count achievement: Init supplies id, title key and serialized currency
 * reward, initialises the reward and calls the base kill-count Init, and ReleaseSelf runs the base
 * release first and then nulls the reward.
 */
using UnityEngine;

/// <summary>
/// MonsterKillCountAch08.
/// </summary>
[System.Serializable]
public sealed class MonsterKillCountAch08 : BaseMonsterKillCountAchievement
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
		_id = AchievementId.MonsterKillCountAch08;
		_titleKey = "MonsterKillCountAch08";
		_baseReward = _reward;
		// _reward has to be non-null here; after ReleaseSelf it is null, so Init cannot be run
		// again on a released instance.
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
