/*
 * Concrete Inanna kill-count achievement holding only data: Init assigns id, title key and
 * currency reward, initialises the reward and calls the base Init, and ReleaseSelf clears the
 * reward once the base is released.
 */
using UnityEngine;

/// <summary>
/// InannaKillCountAch01.
/// </summary>
[System.Serializable]
public sealed class InannaKillCountAch01 : BaseInannaKillCountAchievement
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
		_id = AchievementId.InannaKillCountAch01;
		_titleKey = "InannaKillCountAch01";
		_baseReward = _reward;
		// _reward comes from Unity serialization and must be non-null here; after ReleaseSelf it
		// is null and this call would throw.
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
