/*
 * Serialized damage multiplier and stun time for this skill. Init fixes its id to
 * A040_ConcentratedMind, sets sprite index 0 and derives its text keys from the id.
 */
using UnityEngine;

[System.Serializable]
public sealed class ConcentratedMindData : BaseActiveSkillData
{
	[SerializeField]
	private float _damageMultiple;
	
	[SerializeField]
	private float _stunTime;
	
	
	public float damageMultiple {
		get {
			return _damageMultiple;
		}
	}
	
	public float stunTime {
		get {
			return _stunTime;
		}
	}
	
	public override void Init()
	{
		_skillId = SkillId.A040_ConcentratedMind;
		_nameKey = EnumUtil.GetStringValue(_skillId);
		_descriptionKey = EnumUtil.GetStringValue(_skillId) + "_D";
		_skillSpriteIndex = 0;
	}
}
