/*
 * Concrete building-visit count achievement tied to BuildingType.Pub: Init sets id, title key,
 * building type and currency reward before the base setup, and GetDescription builds its localized
 * text around the target count.
 */
using UnityEngine;

/// <summary>
/// BuildingVisitCountAch01.
/// </summary>
[System.Serializable]
public sealed class BuildingVisitCountAch01 : BaseBuildingVisitCountAchievement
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
		_id = AchievementId.BuildingVisitCountAch01;
		_titleKey = "BuildingVisitCountAch01";
		// Chooses Pub as the building for this achievement; like the id and title key it is
		// assigned before base.Init().
		_buildingType = BuildingType.Pub;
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
	}
	//=========================================================================
	//	Functions
	//=========================================================================
	protected override string GetDescription()
	{
		// {0} in the BuildingVisitCountAch01_D text receives _checkCount, so the shown target
		// follows the configured count.
		string description = string.Format(TextManager.GetText("BuildingVisitCountAch01_D"), _checkCount);
		return description;
	}
}
