/*
 * Holds the serialized damage multiple read by SpiritSwordController. Init sets the id, name and
 * description keys, sprite index 2, and the 200 by 60 range that sizes the controller's box around
 * the invoker.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class SpiritSwordData : BaseActiveSkillData {
    [SerializeField]
    private float _damageMultiple;

    public SpiritSwordData() {}

    public float damageMultiple {
        get { return _damageMultiple; }
    }

    public override void Init() {
        _skillId = SkillId.A002_SpiritSword;
        _nameKey = _skillId.GetStringValue();
        _descriptionKey = _skillId.GetStringValue() + "_D";

        _skillSpriteIndex = 2;
        _effectiveRangeX = 200;
        _effectiveRangeY = 60;
    }
}
