/*
 * Holds the serializable data for the FlameArrow skill: an inspector-set damage multiplier and
 * volley size, with the int _fireCount read back as a float. Init sets the skill id, name and
 * description keys, and sprite index.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class FlameArrowData : BaseActiveSkillData
{
	[SerializeField] private float _damageMultiple;
	[SerializeField] private int _fireCount;
	
	#region properties
	
	public float damageMultiple { get { return _damageMultiple; } }
	public float fireCount { get { return _fireCount; } }
	#endregion
	
	public override void Init()
	{
		_skillId = SkillId.A043_FlameArrow;
		_nameKey = _skillId.GetStringValue();
		_descriptionKey = _skillId.GetStringValue() + "_D";
		_skillSpriteIndex = 3;
	}
}
