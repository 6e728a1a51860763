/*
 * Holds the round shock skill's serialized damage multiplier. Init sets the skill id, the name key
 * and the description key (with "_D" added), sprite index 0, and a fixed effective range of 200
 * horizontally by 60 vertically.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class StoneGolemRoundShockData : BaseActiveSkillData
{
	[SerializeField]
	private		float		_damageMultiple;
	public float damageMultiple
	{
		get { return _damageMultiple; }
	}
	
	public override void Init ()
	{
		_skillId				= SkillId.StoneGolemRoundShock;
		_nameKey				= EnumUtil.GetStringValue(_skillId);
		_descriptionKey			= EnumUtil.GetStringValue(_skillId) + "_D";
		_skillSpriteIndex		= 0;
		
		_effectiveRangeX		= 200;
		_effectiveRangeY		= 60;
	}
}
