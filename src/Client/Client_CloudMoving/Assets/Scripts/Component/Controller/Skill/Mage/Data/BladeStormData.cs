/*
 * Holds Blade Storm's serialized tuning values: damage multiple, slow percent, slow duration and
 * tint color. Init sets the skill id, the name and description keys (the description key adds
 * "_D"), sprite index 1 and an 80 by 40 hit range.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class BladeStormData : BaseActiveSkillData
{
	[SerializeField]
	private float _damageMultiple;

	[SerializeField]
	private float _slowPercent;

	[SerializeField]
	private float _slowTime;

	[SerializeField]
	private Color _changingColor;

	public float damageMultiple => _damageMultiple;

	public float slowPercent => _slowPercent;

	public float slowTime => _slowTime;

	public Color changingColor => _changingColor;

	public BladeStormData()
	{
	}

	public override void Init()
	{
		_skillId = SkillId.A081_BladeStorm;
		_nameKey = EnumUtil.GetStringValue(_skillId);
		_descriptionKey = EnumUtil.GetStringValue(_skillId) + "_D";
		_skillSpriteIndex = 1;
		_effectiveRangeX = 80;
		_effectiveRangeY = 40;
	}
}
