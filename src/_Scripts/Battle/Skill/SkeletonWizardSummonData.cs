/*
 * Gives the skeleton wizard summon skill its id, name key, "_D"-suffixed description key and icon
 * index 0.
 */
using UnityEngine;
using System;

[Serializable]
public sealed class SkeletonWizardSummonData : BaseSummonData
{
    // DATA.
    public override void Init()
    {
        _skillId = SkillId.SkeletonWizardSummon;
        _nameKey = _skillId.GetStringValue();
        _descriptionKey = _skillId.GetStringValue() + "_D";
        _skillSpriteIndex = 0;
    }
}
