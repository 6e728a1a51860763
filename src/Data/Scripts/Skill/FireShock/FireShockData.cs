/*
 * Holds the serializable data for the FireShock skill: an inspector-set damage multiplier, and an
 * Init that fixes its id, name and description keys, sprite index, and the 120 by 60 range the
 * burst box uses.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class FireShockData : BaseActiveSkillData
{
	[SerializeField] private float _damageMultiple;
	
	#region properties
	
	public float damageMultiple { get { return _damageMultiple; } }
	#endregion
	
	public override void Init()
	{
		_skillId = SkillId.A044_FireShock;
		_nameKey = _skillId.GetStringValue();
		_descriptionKey = _skillId.GetStringValue() + "_D";
		_skillSpriteIndex = 4;
		_effectiveRangeX = 120;
		_effectiveRangeY = 60;
	}
}
