/*
 * Holds the damage multiplier for SkeletonHeroSwordArrowController; Init sets the id, text keys
 * and sprite, and a 75 by 50 range used as half-extents of each hit box.
 */
using UnityEngine;
using System;

[Serializable]
public sealed class SkeletonHeroSwordArrowData : BaseActiveSkillData
{
	[SerializeField] private float _damageMultiple;

	public SkeletonHeroSwordArrowData() : base()
	{
	}

	public float damageMultiple { get { return _damageMultiple; } }

	public override void Init()
	{
		_skillId = SkillId.SkeletonHeroSwordArrow;
		_nameKey = _skillId.GetStringValue();
		_descriptionKey = _skillId.GetStringValue() + "_D";

		_skillSpriteIndex = 0;

		_effectiveRangeX = 75;
		_effectiveRangeY = 50;
	}
}
