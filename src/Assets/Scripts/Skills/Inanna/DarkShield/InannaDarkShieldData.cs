/*
 * Holds how long the shield lasts, from the inspector, and on Init sets the skill's id, name and
 * description keys, and sprite index.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class InannaDarkShieldData : BaseActiveSkillData {
    [SerializeField] private float _continuanceTime;
    public float continuanceTime { get { return _continuanceTime; } }

    public override void Init() {
        _skillId = SkillId.InannaDarkShield;
        _nameKey = EnumUtil.GetStringValue(_skillId);
        _descriptionKey = _nameKey + "_D";
        _skillSpriteIndex = 0;
    }
}
