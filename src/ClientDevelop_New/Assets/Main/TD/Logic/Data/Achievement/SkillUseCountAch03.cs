/*
 * Concrete skill-use count achievement tied to ActiveSkillId.A123_InvisibleSword with a
 * SkillContinuanceTimeReward: Init sets id, skill id, title key and reward before the base setup,
 * and ReleaseSelf nulls the reward after the base release.
 */
using UnityEngine;

/// <summary>
/// SkillUseCountAch03.
/// </summary>
[System.Serializable]
public sealed class SkillUseCountAch03 : BaseSkillUseCountAchievement
{
	//=========================================================================
	//	Constant
	//=========================================================================
	//---------------------------------------
	//	SerializeField
	//---------------------------------------
	[SerializeField]
	SkillContinuanceTimeReward	_reward;

	//=========================================================================
	//	Init / Release
	//=========================================================================
	//---------------------------------------
	//	Init
	//---------------------------------------
	public override void Init()
	{
		_id = AchievementId.SkillUseCountAch03;
		// The skill id, like the id and title key, must be assigned before base.Init() so the base
		// setup sees it.
		_skillId = ActiveSkillId.A123_InvisibleSword;
		_titleKey = "SkillUseCountAch03";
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
