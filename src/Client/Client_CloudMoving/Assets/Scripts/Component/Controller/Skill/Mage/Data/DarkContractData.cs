/*
 * Holds Dark Contract's serialized HP percentages for the invoker and for enemies, and its stun
 * duration. Init sets the skill id, the name and description keys and sprite index 5, but no hit
 * range.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class DarkContractData : BaseActiveSkillData
{
	[SerializeField]
	private float _invokerHpSettingPercent;

	[SerializeField]
	private float _enemyHpSettingPercent;

	[SerializeField]
	private float _stunTime;

	public float invokerHpSettingPercent => _invokerHpSettingPercent;

	public float enemyHpSettingPercent => _enemyHpSettingPercent;

	public float stunTime => _stunTime;

	public DarkContractData()
	{
	}

	public override void Init()
	{
		_skillId = SkillId.A085_DarkContract;
		_nameKey = EnumUtil.GetStringValue(_skillId);
		_descriptionKey = EnumUtil.GetStringValue(_skillId) + "_D";
		_skillSpriteIndex = 5;
	}
}
