/*
 * Concrete Astaroth kill-count achievement: Init records its id, title key and currency reward,
 * initialises the reward and then calls the base Init, and ReleaseSelf releases the base before
 * dropping the reward.
 */
using UnityEngine;

/// <summary>
/// AstarothKillCountAch02.
/// </summary>
[System.Serializable]
public sealed class AstarothKillCountAch02 : BaseAstarothKillCountAchievement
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
		_id = AchievementId.AstarothKillCountAch02;
		_titleKey = "AstarothKillCountAch02";
		_baseReward = _reward;
		// _reward must be non-null here; calling Init again after ReleaseSelf would throw a
		// NullReferenceException.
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
