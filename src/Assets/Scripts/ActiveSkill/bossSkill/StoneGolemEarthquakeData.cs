/*
 * Holds the earthquake skill's serialized punch and rock damage multipliers. Init sets the skill
 * id and its name and description keys, adding "_D" for the description. Init also fixes
 * invokingRange at 300, which the controller halves for the punch box, and effective ranges of 100
 * by 50, which serve as the half extents of each rock's box.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class StoneGolemEarthquakeData : BaseActiveSkillData
{
	[SerializeField]
	private		float		_punchDamageMultiple;
	public float punchDamageMultiple
	{
		get { return _punchDamageMultiple; }
	}
	
	[SerializeField]
	private		float		_rockDamageMultiple;
	public float rockDamageMultiple
	{
		get { return _rockDamageMultiple; }
	}
	
	public override void Init ()
	{
		_skillId				= SkillId.StoneGolemEarthquake;
		_nameKey				= EnumUtil.GetStringValue(_skillId);
		_descriptionKey			= EnumUtil.GetStringValue(_skillId) + "_D";
		_skillSpriteIndex		= 0;
		
		_invokingRange		= 300;
		_effectiveRangeX	= 100;
		_effectiveRangeY	= 50;
	}
}
