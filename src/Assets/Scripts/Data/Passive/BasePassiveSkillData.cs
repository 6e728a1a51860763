/*
 * Passive skill data holding a serialized PassiveAbility. Init sets the skill id and sprite index,
 * plus text keys taken from the id's string value, with "_D" appended for the description.
 */
using UnityEngine;

[System.Serializable]
public sealed class BasePassiveSkillData : BaseSkillData
{
	[SerializeField]
	private PassiveAbility _ability;
	
	public PassiveAbility ability {
		get {
			return _ability;
		}
	}
	
	public void Init(SkillId skillId, int skillSpriteIndex)
	{
		_skillId = skillId;
		_nameKey = EnumUtil.GetStringValue(skillId);
		_descriptionKey = EnumUtil.GetStringValue(skillId) + "_D";
		_skillSpriteIndex = skillSpriteIndex;
	}
	
}
