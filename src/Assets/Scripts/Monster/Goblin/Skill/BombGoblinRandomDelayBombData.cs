/*
 * Holds the serialized damage multiplier for the delayed random bomb; Init fixes its skill id,
 * name key, sprite index and a 170 by 40 effective range.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class BombGoblinRandomDelayBombData : BaseActiveSkillData
{
	[SerializeField]
	private float _damageMultiple;

	public float damageMultiple
	{
		get { return _damageMultiple; }
	}

	#region BombGoblinRandomDelayBombData::Method

	public override void Init()
	{
		_skillId = SkillId.BombGoblinRandomDelayBomb;
		_nameKey = _skillId.GetStringValue();
		_skillSpriteIndex = 0;

		_effectiveRangeX = 170;
		_effectiveRangeY = 40;
	}

	#endregion
}
