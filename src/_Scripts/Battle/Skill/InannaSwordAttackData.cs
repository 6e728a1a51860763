/*
 * Init sets the sword attack skill's id, its name key and a description key made by adding "_D" to
 * the name key. It also sets sprite index 0 and a 100 by 40 effective range. damageMultiple is
 * read from serialized data.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class InannaSwordAttackData : BaseActiveSkillData {
    [SerializeField] private float _damageMultiple;
    public float damageMultiple { get { return _damageMultiple; } }

    public override void Init() {
        _skillId = SkillId.InannaSwordAttack;
        _nameKey = EnumUtil.GetStringValue(_skillId);
        _descriptionKey = _nameKey + "_D";
        _skillSpriteIndex = 0;
        _effectiveRangeX = 100;
        _effectiveRangeY = 40;
    }
}
