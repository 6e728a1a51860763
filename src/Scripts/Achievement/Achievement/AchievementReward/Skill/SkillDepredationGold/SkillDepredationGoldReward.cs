/*
 * Raises the gold multiplier of the skill set in _skillId, once, and shows the added multiple in
 * its description.
 */
using UnityEngine;

[System.Serializable]
public sealed class SkillDepredationGoldReward : BaseSkillReward
{
	/* 필드 변수 */
	[SerializeField]
	private float _addedGoldMultiple;



	/* 생성자 */
	public SkillDepredationGoldReward()
	{

	}



    /* 함수 */
	public override void Init()
	{
		_descriptionKey = "Ach_R_SkillDepredationGold_01";
		base.Init();
	}
	public override void ReleaseSelf()
    {
        base.ReleaseSelf();
    }
	protected override string GetDescription()
	{
		// The multiple is shown as a truncated absolute value, so 1.8 displays as 1.
		int addedGoldMultiple = (int)Mathf.Abs(_addedGoldMultiple);
		string description = string.Format(TextManager.GetText(_descriptionKey), addedGoldMultiple);
		return description;
	}
	public override void ApplyReward()
    {
		if (_isFirst == false)
		{
			// The cast requires the skill's data to be DepredationData; the increase happens only
			// on the first call.
			_isFirst = true;

			DepredationData skill = (DepredationData)SkillDataPool.instance.GetSkillData((SkillId)_skillId, false);
			skill.addedGoldMultiple += _addedGoldMultiple;
		}
    }
}
