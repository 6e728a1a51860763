/*
 * Serializable data for the round stun: a damage multiplier, a stun duration and a stun chance
 * stored as an integer percent, all read-only. Init sets the skill id, the name and "_D"
 * description keys, sprite index 0, and half ranges of 260 by 60.
 */
using JsonFx.Json;
using System;
using UnityEngine;

[Serializable]
public sealed class OrcHeroWizardRoundStunData : BaseActiveSkillData
{
	[SerializeField]
	private float _damageMultiple;

	[SerializeField]
	private float _stunTime;

	[SerializeField]
	private int _stunChance;

	public OrcHeroWizardRoundStunData() 
	{
	}

	public float damageMultiple
	{
		get { return _damageMultiple; }
	}

	public float stunTime
	{
		get { return _stunTime; }
	}

	/// <summary>
	/// Compared with a roll of 0..99, so 0 never stuns and 100 or more always stuns.
	/// </summary>
	public float stunChance
	{
		get { return _stunChance; }
	}

	public override void Init()
	{
		_skillId = SkillId.OrcHeroWizardRoundStun;
		_nameKey = EnumUtil.GetStringValue(_skillId);
		_descriptionKey = EnumUtil.GetStringValue(_skillId) + "_D";

		_skillSpriteIndex = 0;

		_effectiveRangeX = 260;
		_effectiveRangeY = 60;
	}
}
