/*
 * Holds the damage multiplier for SkeletonHeroSwordSpinController; Init sets the id, text keys and
 * sprite, and a 200 by 50 range used as half-extents of the hit box.
 */
using UnityEngine;
using System;

[Serializable]
public sealed class SkeletonHeroSwordSpinData : BaseActiveSkillData
{
	[SerializeField] private float _damageMultiple;

	public SkeletonHeroSwordSpinData() : base()
	{
	}

	public float damageMultiple { get { return _damageMultiple; } }

	public override void Init()
	{
		_skillId = SkillId.SkeletonHeroSwordSpin;
		_nameKey = _skillId.GetStringValue();
		_descriptionKey = _skillId.GetStringValue() + "_D";

		_skillSpriteIndex = 0;

		_effectiveRangeX = 200;
		_effectiveRangeY = 50;
	}
}
