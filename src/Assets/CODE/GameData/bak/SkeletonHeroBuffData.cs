/*
 * Serializable data for a skeleton hero buff skill: a power-up percentage, a duration and a tint
 * color, all read-only. Init sets the skill id, the name key, the "_D" description key and sprite
 * index 0.
 */
using JsonFx.Json;
using System;
using UnityEngine;

[Serializable]
public sealed class SkeletonHeroBuffData : BaseActiveSkillData
{
	[SerializeField]
	private float _powerUpPercent;

	[SerializeField]
	private float _continuanceTime;

	[SerializeField]
	private Color _changingColor;

	public SkeletonHeroBuffData() 
	{
	}

	public float powerUpPercent
	{
		get { return _powerUpPercent; }
	}

	public float continuanceTime
	{
		get { return _continuanceTime; }
	}

	public Color changingColor
	{
		get { return _changingColor; }
	}

	/// <summary>
	/// Only the identity fields are set here; the effective ranges are left as they are.
	/// </summary>
	public override void Init()
	{
		_skillId = SkillId.SkeletonHeroBuff;
		_nameKey = EnumUtil.GetStringValue(_skillId);
		_descriptionKey = EnumUtil.GetStringValue(_skillId) + "_D";

		_skillSpriteIndex = 0;
	}
}
