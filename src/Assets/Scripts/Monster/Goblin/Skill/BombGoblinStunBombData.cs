/*
 * Holds the serialized damage multiplier and stun duration that the stun-bomb controller reads;
 * Init fixes the skill id, name key, sprite index and a 170 by 40 effective range.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class BombGoblinStunBombData : BaseActiveSkillData
{
	[SerializeField]
	private float _damageMultiple;
	[SerializeField]
	private float _stunTime;

	public float damageMultiple { get { return _damageMultiple; } }
	public float stunTime { get { return _stunTime; } }

	#region BombGoblinStunBombData::Method

	public override void Init()
	{
      _skillId = SkillId.BombGoblinStunBomb;
		_nameKey = _skillId.GetStringValue();
		_skillSpriteIndex = 0;

		_effectiveRangeX = 170;
		_effectiveRangeY = 40;
	}

	#endregion
}
