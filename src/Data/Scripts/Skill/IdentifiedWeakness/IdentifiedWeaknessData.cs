/*
 * Holds the serializable, inspector-set tuning for the IdentifiedWeakness skill, read through
 * getters: the damage multiplier, the attack-speed and additional-damage percents, the duration
 * they share, and the tint colour attached to the attack-speed effect. Init fixes the skill id,
 * uses its string value as the name key, adds a "_D" suffix for the description key, and sets the
 * sprite index.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class IdentifiedWeaknessData : BaseActiveSkillData
{
	[SerializeField] private float _damageMultiple;
	[SerializeField] private float _attackingSpdDownPercent;
	[SerializeField] private float _additionalDamagePercent;
	[SerializeField] private float _continuanceTime;
	[SerializeField] private Color _changingColor;
	
	#region properties
	
	public float damageMultiple { get { return _damageMultiple; } }
	public float attackingSpdDownPercent { get { return _attackingSpdDownPercent; } }
	public float additionalDamagePercent { get { return _additionalDamagePercent; } }
	public float continuanceTime { get { return _continuanceTime; } }
	public Color changingColor { get { return _changingColor; } }
	#endregion
	
	public override void Init()
	{
		_skillId = SkillId.A041_IdentifiedWeakness;
		_nameKey = _skillId.GetStringValue();
		_descriptionKey = _skillId.GetStringValue() + "_D";
		_skillSpriteIndex = 1;
	}
}
