/*
 * Holds the monster types that SkeletonHeroCallController summons; Init sets the skill id, name
 * key, description key (id text plus "_D") and sprite index.
 */
using UnityEngine;
using System;

[Serializable]
public sealed class SkeletonHeroCallData : BaseActiveSkillData
{
	[SerializeField] private CharacterType[] _monsters;

	public SkeletonHeroCallData() : base()
	{
	}

	public CharacterType[] monsters { get { return _monsters; } }

	public override void Init()
	{
		_skillId = SkillId.SkeletonHeroCall;
		_nameKey = _skillId.GetStringValue();
		_descriptionKey = _skillId.GetStringValue() + "_D";

		_skillSpriteIndex = 0;
	}
}
