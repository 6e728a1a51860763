/*
 * Holds a serialized damage multiplier and stun time for the jump skill. Init sets only the skill
 * id, the name and description keys (with "_D" added to the description key) and the sprite index,
 * and it leaves the ranges untouched.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class StoneGolemJumpData : BaseActiveSkillData
{
	[SerializeField]
	private		float		_damageMultiple;
	public float damageMultiple
	{
		get { return _damageMultiple; }
	}
	
	[SerializeField]
	private		float		_stunTime;
	public float stunTime
	{
		get { return _stunTime; }
	}
	
	public override void Init ()
	{
		_skillId				= SkillId.StoneGolemJump;
		_nameKey				= EnumUtil.GetStringValue(_skillId);
		_descriptionKey			= EnumUtil.GetStringValue(_skillId) + "_D";
		_skillSpriteIndex		= 0;
	}
}
