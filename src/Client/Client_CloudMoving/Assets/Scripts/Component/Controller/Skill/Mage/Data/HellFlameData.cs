/*
 * Holds Hell Flame's damage multiple. Init sets the skill id, the name and description keys,
 * sprite index 4 and a 100 by 60 hit range.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class HellFlameData : BaseActiveSkillData
{
	[SerializeField]
	private float _damageMultiple;

	public float damageMultiple => _damageMultiple;

	public HellFlameData()
	{
	}

	public override void Init()
	{
		_skillId = SkillId.A084_HellFlame;
		_nameKey = EnumUtil.GetStringValue(_skillId);
		_descriptionKey = EnumUtil.GetStringValue(_skillId) + "_D";
		_skillSpriteIndex = 4;
		_effectiveRangeX = 100;
		_effectiveRangeY = 60;
	}
}
