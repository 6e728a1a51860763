/*
 * Holds the area-stun skill's damage multiplier and stun time from the inspector, and on Init sets
 * its id, name and description keys, sprite index and 90 by 40 range.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class InannaAllStunData : BaseActiveSkillData {
    [SerializeField] private float _damageMultiple;
    [SerializeField] private float _stunTime;
    public float damageMultiple { get { return _damageMultiple; } }
    public float stunTime { get { return _stunTime; } }

    public override void Init() {
        _skillId = SkillId.InannaAllStun;
        _nameKey = EnumUtil.GetStringValue(_skillId);
        _descriptionKey = _nameKey + "_D";
        _skillSpriteIndex = 0;
        _effectiveRangeX = 90;
        _effectiveRangeY = 40;
    }
}
