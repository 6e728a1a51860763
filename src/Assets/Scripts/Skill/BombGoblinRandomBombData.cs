/*
 * Serializable data for the bomb goblin's random bomb skill, exposing an inspector-set damage
 * multiplier, groggy time and groggy animation read-only, while Init fills the base skill's id,
 * text keys and sprite index.
 */
using System;
using UnityEngine;

/* 데이터 클래스*/
[Serializable]
public sealed class BombGoblinRandomBombData : BaseActiveSkillData
{
	[SerializeField]
	float _damageMultiple;

	[SerializeField]
	float _groggyTime;

	[SerializeField]
	CherryAnimationData _groggyAnimation;

	public BombGoblinRandomBombData()		{}
	
	public float damageMultiple {
		get { return _damageMultiple; }
	}

	public float groggyTime {
		get { return _groggyTime; }
	}

	public CherryAnimationData groggyAnimation {
		get { return _groggyAnimation; }
	}

	public override void Init()
	{
		_skillId = SkillId.BombGoblinRandomBomb;
		_nameKey = _skillId.GetStringValue();
		_descriptionKey = _skillId.GetStringValue() + "_D";
		
		_skillSpriteIndex = 0;
		// Init overwrites the effective range with fixed values, 170 on X and 40 on Y.
		_effectiveRangeX = 170;
		_effectiveRangeY = 40;
	}
}
