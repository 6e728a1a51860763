/*
 * Holds the serialized damage multiple for the DragonDance skill. Init sets its id, its name key,
 * a description key with a _D suffix, and sprite index 1, and sets no range values.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class DragonDanceData : BaseActiveSkillData
{
	[SerializeField] float _damageMultiple;
	
////////////////////////////////////////////////////////////////////////////////
// frequently used things

	public float damageMultiple { get { return _damageMultiple; } }

////////////////////////////////////////////////////////////////////////////////

	public DragonDanceData() : base() {}
	
////////////////////////////////////////////////////////////////////////////////

	public override void Init()
	{
		_skillId = SkillId.A101_DragonDance;
		_nameKey = EnumUtil.GetStringValue(_skillId);
		_descriptionKey = EnumUtil.GetStringValue(_skillId) + "_D";

		_skillSpriteIndex = 1;
	}
}
