/*
 * Init fixes the combat-readiness skill id, sprite index and the name and description keys derived
 * from that id.
 */
using UnityEngine;

[System.Serializable]
public sealed class CombatReadinessData : BaseActiveSkillData
{
    public override void Init()
    {
        _skillId = SkillId.A023_CombatReadiness;
        _nameKey = EnumUtil.GetStringValue(_skillId);
        _descriptionKey = EnumUtil.GetStringValue(_skillId) + "_D";
        _skillSpriteIndex = 3;
    }
}
