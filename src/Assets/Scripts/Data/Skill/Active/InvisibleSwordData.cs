/*
 * Holds the serialized buff percentages and duration for InvisibleSword. Init sets its id, its
 * name key, a _D description key, and sprite index 3.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class InvisibleSwordData : BaseActiveSkillData
{
	[SerializeField] float _powerUpPercent;
	[SerializeField] float _attackSpdUpPercent;
	[SerializeField] float _movingSpdUpPercent;
	[SerializeField] float _continuanceTime;

////////////////////////////////////////////////////////////////////////////////
	// 프로퍼티

	public float powerUpPercent { get { return _powerUpPercent; } }
	public float attackSpdUpPercent { get { return _attackSpdUpPercent; } }
	public float movingSpdUpPercent { get { return _movingSpdUpPercent; } }
	/// <summary>
	/// Adds the inherited _addedContinuanceTime to the base duration. The controller reads this
	/// once at Init, so later changes are not picked up.
	/// </summary>
	public float continuanceTime { get { return _continuanceTime + _addedContinuanceTime; } }

////////////////////////////////////////////////////////////////////////////////

	public InvisibleSwordData() : base() {}
	
////////////////////////////////////////////////////////////////////////////////
// set-up

	public override void Init()
	{
		_skillId = SkillId.A123_InvisibleSword;
		_nameKey = EnumUtil.GetStringValue(_skillId);
		_descriptionKey = EnumUtil.GetStringValue(_skillId) + "_D";

		_skillSpriteIndex = 3;
	}
}
