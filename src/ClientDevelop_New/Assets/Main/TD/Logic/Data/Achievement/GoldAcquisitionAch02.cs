/*
 * Concrete gold-acquisition achievement whose reward is an ItemAvailableReward: Init assigns id,
 * title key and reward, initialises the reward without a text key and then runs the base setup,
 * and ReleaseSelf nulls the reward after the base release.
 */
using UnityEngine;

/// <summary>
/// GoldAcquisitionAch02.
/// </summary>
[System.Serializable]
public sealed class GoldAcquisitionAch02 : BaseGoldAcquisitionAchievement
{
	//=========================================================================
	//	Constant
	//=========================================================================
	//---------------------------------------
	//	SerializeField
	//---------------------------------------
	[SerializeField]
	ItemAvailableReward	_reward;

	//=========================================================================
	//	Init / Release
	//=========================================================================
	//---------------------------------------
	//	Init
	//---------------------------------------
	public override void Init()
	{
		_id = AchievementId.GoldAcquisitionAch02;
		_titleKey = "GoldAcquisitionAch02";
		// Assigning _baseReward lets the base class reach this item reward through its own field.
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
