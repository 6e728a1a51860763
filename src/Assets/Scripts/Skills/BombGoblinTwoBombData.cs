/*
 * Holds the two-bomb skill's damage multiplier, set in the inspector, and on Init fills in its
 * skill id, name key, sprite index and a 170 by 40 effective range.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class BombGoblinTwoBombData : BaseActiveSkillData {
    [SerializeField] private float _damageMultiple;
    public float damageMultiple { get { return _damageMultiple; } }

    public override void Init() {
        _skillId = SkillId.BombGoblinTwoBomb;
        _nameKey = EnumUtil.GetStringValue(_skillId);
        _skillSpriteIndex = 0;
        _effectiveRangeX = 170;
        _effectiveRangeY = 40;
    }
}
