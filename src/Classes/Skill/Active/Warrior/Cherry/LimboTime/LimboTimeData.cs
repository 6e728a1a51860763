/*
 * Holds the serialized limbo-time tuning, exposed read-only. Init fixes the skill id, sprite index
 * and the name and description keys derived from that id.
 */
using UnityEngine;

[System.Serializable]
public sealed class LimboTimeData : BaseActiveSkillData
{
    /// <summary>
    /// Percent applied to attack speed by the first payload entry.
    /// </summary>
    [SerializeField] private float _attackingSpdDownPercent;
    /// <summary>
    /// Percent applied to moving speed by the second payload entry.
    /// </summary>
    [SerializeField] private float _movingSpdDownPercent;
    /// <summary>
    /// Duration of both speed changes.
    /// </summary>
    [SerializeField] private float _continuanceTime;
    /// <summary>
    /// Tint for the brightness color effect on the attack-speed entry.
    /// </summary>
    [SerializeField] private Color _changingColor;

    public float attackingSpdDownPercent { get { return _attackingSpdDownPercent; } }
    public float movingSpdDownPercent { get { return _movingSpdDownPercent; } }
    public float continuanceTime { get { return _continuanceTime; } }
    public Color changingColor { get { return _changingColor; } }

    public override void Init()
    {
        _skillId = SkillId.A062_LimboTime;
        _nameKey = EnumUtil.GetStringValue(_skillId);
        _descriptionKey = EnumUtil.GetStringValue(_skillId) + "_D";
        _skillSpriteIndex = 2;
    }
}
