/*
 * Gives the orc mage healing skill its id, name key, "_D"-suffixed description key and icon index
 * 0.
 */
using UnityEngine;
using System;

[Serializable]
public sealed class OrcMageHealingData : DefaultHealingData
{
    // DATA.
    public override void Init()
    {
        _skillId = SkillId.OrcMageHealing;
        _nameKey = _skillId.GetStringValue();
        _descriptionKey = _skillId.GetStringValue() + "_D";
        _skillSpriteIndex = 0;
    }
}
