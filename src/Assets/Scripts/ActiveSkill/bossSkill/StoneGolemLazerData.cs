/*
 * Holds the laser skill's serialized damage multiplier. Init sets the id, the name and description
 * keys, and effective ranges of 50 by 50. The laser controller uses these as the half extents of
 * each sweep step, so each step's box is 100 wide plus the target's width.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class StoneGolemLazerData : BaseActiveSkillData
{
	[SerializeField]
	private		float		_damageMultiple;
	public float damageMultiple
	{
		get { return _damageMultiple; }
	}
	
	public override void Init ()
	{
		_skillId				= SkillId.StoneGolemLaser;
		_nameKey				= EnumUtil.GetStringValue(_skillId);
		_descriptionKey			= EnumUtil.GetStringValue(_skillId) + "_D";
		_skillSpriteIndex		= 0;
		
		_effectiveRangeX		= 50;
		_effectiveRangeY		= 50;
	}
}
