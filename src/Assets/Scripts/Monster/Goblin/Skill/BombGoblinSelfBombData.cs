/*
 * Holds the serialized damage multiplier for the self bomb; Init fixes its skill id, name key, a
 * description key made of the name key plus "_D", its sprite index and a 170 by 40 effective
 * range.
 */
using UnityEngine;
using System;

[Serializable]
public sealed class BombGoblinSelfBombData : BaseActiveSkillData
{
	[SerializeField]
	private float _damageMultiple;

	public float damageMultiple
	{
		get { return _damageMultiple; }
	}

	#region BombGoblinSelfBombData::Method

	public override void Init()
	{
		_skillId = SkillId.BombGoblinSelfBomb;
		_nameKey = _skillId.GetStringValue();
		_descriptionKey = _skillId.GetStringValue() + "_D";
		_skillSpriteIndex = 0;

		_effectiveRangeX = 170;
		_effectiveRangeY = 40;
	}

	#endregion
}
