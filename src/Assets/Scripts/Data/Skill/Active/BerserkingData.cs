/*
 * Holds the serialized tuning values for the Berserking skill and exposes them read-only to the
 * controller. Init fills in the skill id, a name key from the id's string value, a description key
 * with a _D suffix, and sprite index 0.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class BerserkingData : BaseActiveSkillData
{
	/// <summary>
	/// Percent of max HP taken when the buff is applied; the controller always leaves the caster at
	/// least 1 HP.
	/// </summary>
	[SerializeField] float _hpDecreasePercent;
	[SerializeField] float _powerUpPercent;
	[SerializeField] float _attackSpdUpPercent;
	[SerializeField] float _continuanceTime;

////////////////////////////////////////////////////////////////////////////////
// frequently used things

	public float hpDecreasePercent { get { return _hpDecreasePercent; } }
	public float powerUpPercent { get { return _powerUpPercent; } }
	public float attackSpdUpPercent { get { return _attackSpdUpPercent; } }
	public float continuanceTime { get { return _continuanceTime; } }

////////////////////////////////////////////////////////////////////////////////

	public BerserkingData() : base() {}
	
////////////////////////////////////////////////////////////////////////////////

	public override void Init()
	{
		_skillId = SkillId.A100_Berserking;
		_nameKey = EnumUtil.GetStringValue(_skillId);
		_descriptionKey = EnumUtil.GetStringValue(_skillId) + "_D";

		_skillSpriteIndex = 0;
	}
}
