/*
 * Holds the serialized battle-formation tuning, exposed read-only. Init fixes the skill id, sprite
 * index and the name and description keys.
 */
using UnityEngine;

[System.Serializable]
public sealed class BattleFormationData : BaseActiveSkillData
{
    /// <summary>
    /// Percent defense change sent to each available ally.
    /// </summary>
    [SerializeField] private float _defenseUpPercent;
    /// <summary>
    /// Buff duration, also used as the buff effect's pooled length.
    /// </summary>
    [SerializeField] private float _continuanceTime;

    public float defenseUpPercent { get { return _defenseUpPercent; } }
    public float continuanceTime { get { return _continuanceTime; } }

    public override void Init()
    {
        _skillId = SkillId.A024_BattleFormation;
        _nameKey = EnumUtil.GetStringValue(_skillId);
        _descriptionKey = EnumUtil.GetStringValue(_skillId) + "_D";
        _skillSpriteIndex = 4;
    }
}
