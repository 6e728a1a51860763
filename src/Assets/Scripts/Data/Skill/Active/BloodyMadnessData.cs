/*
 * Holds the serialized damage multiple and stun time for the BloodyMadness area attack. Init sets
 * its id, its name and description keys, sprite index 3, and the area size the controller reads.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class BloodyMadnessData : BaseActiveSkillData
{
	[SerializeField] float _damageMultiple;
	[SerializeField] float _stunTime;

////////////////////////////////////////////////////////////////////////////////
// frequently used things

	public float damageMultiple { get { return _damageMultiple; } }
	public float stunTime { get { return _stunTime; } }

////////////////////////////////////////////////////////////////////////////////

	public BloodyMadnessData() : base() {}
	
////////////////////////////////////////////////////////////////////////////////

	public override void Init()
	{
		_skillId = SkillId.A103_BloodyMadness;
		_nameKey = EnumUtil.GetStringValue(_skillId);
		_descriptionKey = EnumUtil.GetStringValue(_skillId) + "_D";
		
		_skillSpriteIndex = 3;

		// Half-width and half-height of the hit box placed ahead of the caster; Init overwrites
		// any serialized range values.
		_effectiveRangeX = 450;
		_effectiveRangeY = 40;
	}
}
