/*
 * Sets this skill's id, its name and description keys, sprite index 0, and a 300 by 150 effective
 * range when initialized.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class InannaOneKillData : BaseActiveSkillData {

    public override void Init() {
        _skillId = SkillId.InannaOneKill;
        _nameKey = EnumUtil.GetStringValue(_skillId);
        _descriptionKey = _nameKey + "_D";
        _skillSpriteIndex = 0;
        _effectiveRangeX = 300;
        _effectiveRangeY = 150;
    }
}
