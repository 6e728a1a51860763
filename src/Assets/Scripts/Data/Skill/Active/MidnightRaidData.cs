/*
 * Holds the serialized damage multiple and stun time for MidnightRaid. Init sets its id, its name
 * key from the id's string value, a description key with a _D suffix, and sprite index 0.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class MidnightRaidData : BaseActiveSkillData
{
	[SerializeField] float _damageMultiple;
	[SerializeField] float _stunTime;

////////////////////////////////////////////////////////////////////////////////
// frequently used things

	public float damageMultiple { get { return _damageMultiple; } }
	public float stunTime { get { return _stunTime; } }

////////////////////////////////////////////////////////////////////////////////

	public MidnightRaidData() : base() {}
	
////////////////////////////////////////////////////////////////////////////////

	public override void Init()
	{
		_skillId = SkillId.A120_MidnightRaid;
		_nameKey = EnumUtil.GetStringValue(_skillId);
		_descriptionKey = EnumUtil.GetStringValue(_skillId) + "_D";

		_skillSpriteIndex = 0;
	}
}
