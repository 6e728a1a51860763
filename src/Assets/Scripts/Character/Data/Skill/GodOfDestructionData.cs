/*
 * Holds the serialized damage multiple and stun time read by GodOfDestructionController. Init sets
 * the id, name key, description key (the id's string plus "_D"), sprite index 5, and the 240 by 60
 * range used on later hits.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class GodOfDestructionData : BaseActiveSkillData {
    [SerializeField]
    private float _damageMultiple;
    [SerializeField]
    private float _stunTime;

    public GodOfDestructionData() {}

    public float damageMultiple {
        get { return _damageMultiple; }
    }

    public float stunTime {
        get { return _stunTime; }
    }

    public override void Init() {
        _skillId = SkillId.A005_GodOfDestruction;
        _nameKey = _skillId.GetStringValue();
        _descriptionKey = _skillId.GetStringValue() + "_D";

        _skillSpriteIndex = 5;
        _effectiveRangeX = 240;
        _effectiveRangeY = 60;
    }
}
