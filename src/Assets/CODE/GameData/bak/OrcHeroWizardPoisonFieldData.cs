/*
 * Serializable data for the poison field: a damage multiplier, a per-hit effect duration, how long
 * the field lasts, and a tint color, all read-only. Init sets the skill id, derives the name key
 * and the "_D" description key, sets sprite index 0, and sets the half ranges.
 */
using JsonFx.Json;
using System;
using UnityEngine;

[Serializable]
public sealed class OrcHeroWizardPoisonFieldData : BaseActiveSkillData
{
	[SerializeField]
	private float _damageMultiple;

	[SerializeField]
	private float _continuanceTime;

	[SerializeField]
	private float _fieldContinuanceTime;

	[SerializeField]
	private Color _changingColor;

	public OrcHeroWizardPoisonFieldData() 
	{
	}

	public float damageMultiple
	{
		get { return _damageMultiple; }
	}

	public float continuanceTime
	{
		get { return _continuanceTime; }
	}

	public float fieldContinuanceTime
	{
		get { return _fieldContinuanceTime; }
	}

	public Color changingColor
	{
		get { return _changingColor; }
	}

	public override void Init()
	{
		_skillId = SkillId.OrcHeroWizardPoisonField;
		_nameKey = EnumUtil.GetStringValue(_skillId);
		_descriptionKey = EnumUtil.GetStringValue(_skillId) + "_D";

		_skillSpriteIndex = 0;

		// The controller treats these as half extents, so the field spans 400 by 100 before target
		// sizes are added.
		_effectiveRangeX = 200;
		_effectiveRangeY = 50;
	}
}
