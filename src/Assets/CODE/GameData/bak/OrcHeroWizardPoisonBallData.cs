/*
 * Serializable data for the poison-ball skill: a damage multiplier, an effect duration and a tint
 * color, all read-only. Init sets the skill id, takes the name and description keys from it, and
 * sets sprite index 0.
 */
using JsonFx.Json;
using System;
using UnityEngine;

[Serializable]
public sealed class OrcHeroWizardPoisonBallData : BaseActiveSkillData
{
	[SerializeField]
	private float _damageMultiple;

	[SerializeField]
	private float _continuanceTime;

	[SerializeField]
	private Color _changingColor;

	public OrcHeroWizardPoisonBallData() 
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

	public Color changingColor
	{
		get { return _changingColor; }
	}

	public override void Init()
	{
		_skillId = SkillId.OrcHeroWizardPoisonBall;
		_nameKey = EnumUtil.GetStringValue(_skillId);
		// The description key is the name key with "_D" appended.
		_descriptionKey = EnumUtil.GetStringValue(_skillId) + "_D";

		_skillSpriteIndex = 0;
	}
}
