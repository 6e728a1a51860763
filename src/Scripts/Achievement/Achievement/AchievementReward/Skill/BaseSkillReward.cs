using UnityEngine;

/// <summary>
/// 기본 스킬 관련 업적 보상 클래스
/// </summary>
[System.Serializable]
public abstract class BaseSkillReward : BaseAchievementReward
{
	/* 필드 변수 */
	[SerializeField]
	protected ActiveSkillId _skillId;



	/* 생성자 */
	protected BaseSkillReward()
	{

	}



	/* 함수 */
	public virtual void Init()
	{
		_type = AchievementRewardType.Skill;
		_isContinuous = true;
	}
}
