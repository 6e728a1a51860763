/*
 * Holds the serializable data for the RuinArrow skill: an inspector-set damage multiplier, and an
 * Init that fixes its id, name and description keys, sprite index, and a 100 by 50 effective
 * range.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class RuinArrowData : BaseActiveSkillData
{
	[SerializeField] private float _damageMultiple;
	
	#region properties
	
	public float damageMultiple { get { return _damageMultiple; } }
	#endregion
	
	public override void Init()
	{
		_skillId = SkillId.A045_RuinArrow;
		_nameKey = _skillId.GetStringValue();
		_descriptionKey = _skillId.GetStringValue() + "_D";
		_skillSpriteIndex = 5;
		_effectiveRangeX = 100;
		_effectiveRangeY = 50;
	}
}
