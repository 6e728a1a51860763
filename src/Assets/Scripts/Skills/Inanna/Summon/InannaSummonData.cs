/*
 * Serialized summon skill settings: an inspector-set monster type list, with Init fixing the id,
 * name key, description key (name key plus "_D") and sprite index.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class InannaSummonData : BaseActiveSkillData {
    [SerializeField] private CharacterType[] _monsters;
    public CharacterType[] monsters { get { return _monsters; } }

    public override void Init() {
        _skillId = SkillId.InannaSummon;
        _nameKey = EnumUtil.GetStringValue(_skillId);
        _descriptionKey = _nameKey + "_D";
        _skillSpriteIndex = 0;
    }
}
