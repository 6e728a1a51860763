/*
 * Holds Heaven's Wrath's damage multiple. Init sets the skill id, the keys, sprite index 2 and a
 * hit range 40 wide and 80 tall.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class HeavensWrathData : BaseActiveSkillData
{
	[SerializeField]
	private float _damageMultiple;

	public float damageMultiple => _damageMultiple;

	public HeavensWrathData()
	{
	}

	public override void Init()
	{
		_skillId = SkillId.A082_HeavensWrath;
		_nameKey = EnumUtil.GetStringValue(_skillId);
		_descriptionKey = EnumUtil.GetStringValue(_skillId) + "_D";
		_skillSpriteIndex = 2;
		_effectiveRangeX = 40;
		_effectiveRangeY = 80;
	}
}
