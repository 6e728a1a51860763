/*
 * Holds Phoenix's damage multiple. Init sets the skill id, the name and description keys, sprite
 * index 3 and an 80 by 50 hit range.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class PhoenixData : BaseActiveSkillData
{
	[SerializeField]
	private float _damageMultiple;

	public float damageMultiple => _damageMultiple;

	public PhoenixData()
	{
	}

	public override void Init()
	{
		_skillId = SkillId.A083_Phoenix;
		_nameKey = EnumUtil.GetStringValue(_skillId);
		_descriptionKey = EnumUtil.GetStringValue(_skillId) + "_D";
		_skillSpriteIndex = 3;
		_effectiveRangeX = 80;
		_effectiveRangeY = 50;
	}
}
