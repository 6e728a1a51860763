/*
 * Changes cooldown by a percentage, either for one active skill or, when no skill is set, for all
 * skills through a shared passive value.
 */
using UnityEngine;

[System.Serializable]
public sealed class SkillCoolTimeReward : BaseSkillReward
{
	/* 필드 변수 */
	[SerializeField]
	private float _coolTimePercent;



	/* 생성자 */
	public SkillCoolTimeReward()
	{

	}



    /* 함수 */
	public override void Init()
	{
		//_skillId 값이 none이면 모든 스킬에 적용
		if (_skillId != ActiveSkillId.None)
			_descriptionKey = "Ach_R_SkillCoolTime_01";
		else
			_descriptionKey = "Ach_R_SkillCoolTime_02";

		base.Init();
	}
	public override void ReleaseSelf()
    {
        base.ReleaseSelf();
    }
	protected override string GetDescription()
	{
		string description = null;
		// The shown percent is the truncated absolute value, so -15.5 appears as 15.
		int i_CoolTimePercent = (int)Mathf.Abs(_coolTimePercent);

		//해당 스킬을 지정했다면
		if (_skillId != ActiveSkillId.None)
		{
			//스킬 명칭을 문구에 같이 넣어줌
			string skillName = TextManager.GetText(EnumUtil.GetStringValue((SkillId)_skillId));
			// The skill-specific text takes the skill name first and the percent second; the
			// all-skills text takes only the percent.
			description = string.Format(TextManager.GetText(_descriptionKey), skillName, i_CoolTimePercent);
		}
		else
			description = string.Format(TextManager.GetText(_descriptionKey), i_CoolTimePercent);


		return description;
	}
    public override void ApplyReward()
    {
		//_skillId 값이 none이면 모든 스킬에 적용
		if (_skillId == ActiveSkillId.None)
			CommonPassiveValue.percentSkillCoolTime += _coolTimePercent;
		else
		{
			if (_isFirst == false)
			{
				_isFirst = true;

				BaseActiveSkillData skill = (BaseActiveSkillData)SkillDataPool.instance.GetSkillData((SkillId)_skillId, false);
				skill.coolTimePercent += _coolTimePercent;
			}
		}
    }
}
