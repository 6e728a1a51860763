using System;
using UnityEngine;

[Serializable]
public sealed class InannaSummonBombData : BaseActiveSkillData {

    public override void Init() {
        _skillId = SkillId.InannaSummonBomb;
        _nameKey = EnumUtil.GetStringValue(_skillId);
        _descriptionKey = _nameKey + "_D";
        _skillSpriteIndex = 0;
    }
}
