/*
 * Holds the tuning values SkeletonHeroJumpController reads for its leap attack: damage multiplier,
 * chase speed and time limit, and stun time and chance. Init sets the id, text keys, sprite and a
 * 200 by 60 hit range.
 */
using UnityEngine;
using System;

[Serializable]
public sealed class SkeletonHeroJumpData : BaseActiveSkillData
{
	[SerializeField] private float _damageMultiple;
	[SerializeField] private int _movingSpeed;
	[SerializeField] private float _continuanceJumpTime;
	[SerializeField] private float _stunTime;
	/// <summary>
	/// A whole-number percent. SetSendingData stuns only when Random.Range(0, 100) falls below it,
	/// so 25 gives a 25-in-100 chance.
	/// </summary>
	[SerializeField] private int _stunChance;

	public SkeletonHeroJumpData() : base()
	{
	}

	public float damageMultiple { get { return _damageMultiple; } }
	public int movingSpeed { get { return _movingSpeed; } }
	public float continuanceJumpTime { get { return _continuanceJumpTime; } }
	public float stunTime { get { return _stunTime; } }
	public float stunChance { get { return _stunChance; } }

	public override void Init()
	{
		_skillId = SkillId.SkeletonHeroJump;
		_nameKey = _skillId.GetStringValue();
		_descriptionKey = _skillId.GetStringValue() + "_D";

		_skillSpriteIndex = 0;

		_effectiveRangeX = 200;
		_effectiveRangeY = 60;
	}
}
