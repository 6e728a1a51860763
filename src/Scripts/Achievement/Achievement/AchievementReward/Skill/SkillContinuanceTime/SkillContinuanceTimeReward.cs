/*
 * Adds a fixed amount of extra duration to one active skill, applied once, and shows that amount
 * in its description.
 */
using UnityEngine;

[System.Serializable]
public sealed class SkillContinuanceTimeReward : BaseSkillReward
{
	/* 필드 변수 */
	[SerializeField]
	private float _continuanceTime;

	

	/* 생성자 */
	public SkillContinuanceTimeReward()
	{

	}
	


    /* 함수 */
	public override void Init()
	{
		_descriptionKey = "Ach_R_SkillContinuanceTime_01";

		base.Init();
	}
	public override void ReleaseSelf()
    {
        base.ReleaseSelf();
    }
	protected override string GetDescription()
	{
		// The absolute value is truncated for display, so -2.7 shows as 2.
		int i_ContinuanceTime = (int)Mathf.Abs(_continuanceTime);
		string description = string.Format(TextManager.GetText(_descriptionKey), i_ContinuanceTime);
		return description;
	}
    public override void ApplyReward()
    {
		// The skill's added duration grows only on the first call.
		if (_isFirst == false)
		{
			_isFirst = true;

			BaseActiveSkillData skill = (BaseActiveSkillData)SkillDataPool.instance.GetSkillData((SkillId)_skillId, false);
			skill.addedContinuanceTime += _continuanceTime;
		}
    }
}
