using System;
using UnityEngine;

[Serializable]
public sealed class InannaSummonData : BaseActiveSkillData {

    public override void Init() {
        _skillId = SkillId.InannaSummon;
        _nameKey = EnumUtil.GetStringValue(_skillId);
        _descriptionKey = _nameKey + "_D";
        _skillSpriteIndex = 0;
    }
}
