/*
 * Holds the serialized powerUpPercent and continuanceTime as read-only properties. Init sets the
 * id, a name key from the id's string, a description key with a "_D" suffix, and sprite index 0.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class VulcanData : BaseActiveSkillData {
    [SerializeField]
    private float _powerUpPercent;
    [SerializeField]
    private float _continuanceTime;

    public VulcanData() {}

    public float powerUpPercent {
        get { return _powerUpPercent; }
    }

    public float continuanceTime {
        get { return _continuanceTime; }
    }

    public override void Init() {
        _skillId = SkillId.A000_Vulcan;
        _nameKey = _skillId.GetStringValue();
        _descriptionKey = _skillId.GetStringValue() + "_D";
  
        _skillSpriteIndex = 0;
    }
}
