/*
 * Serialized bomb skill settings: an inspector-set damage multiplier, with Init fixing the id,
 * name key, "_D"-suffixed description key and sprite index.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class InannaSummonBombData : BaseActiveSkillData {
    [SerializeField] private float _damageMultiple;
    public float damageMultiple { get { return _damageMultiple; } }

    public override void Init() {
        _skillId = SkillId.InannaSummonBomb;
        _nameKey = EnumUtil.GetStringValue(_skillId);
        _descriptionKey = _nameKey + "_D";
        _skillSpriteIndex = 0;
    }
}
