/*
 * Holds NightOfFrenzy's serialized buff values. On Init it sets the skill id, string keys and icon
 * sprite index.
 */
using UnityEngine;

[System.Serializable]
public sealed class NightOfFrenzyData : BaseActiveSkillData
{
    /// <summary>
    /// Attack increase, applied as a Percent.
    /// </summary>
    [SerializeField]
    private float _powerUpPercent;
    /// <summary>
    /// Attack speed increase, applied as a Percent.
    /// </summary>
    [SerializeField]
    private float _attackSpdUpPercent;
    /// <summary>
    /// The duration of both buffs, also written to the BerserkerBuff effect length.
    /// </summary>
    [SerializeField]
    private float _continuanceTime; 

    #region - Public Function -

    public float powerUpPercent
    {
        get { return _powerUpPercent; }
    }

    public float attackSpdUpPercent
    {
        get { return _attackSpdUpPercent; }
    }

    public float continuanceTime
    {
        get { return _continuanceTime; }
    }

    public override void Init()
    {
        _skillId = SkillId.A105_NightOfFrenzy;
        _nameKey = _skillId.GetStringValue();
        _descriptionKey = _skillId.GetStringValue() + "_D";
        _skillSpriteIndex = 5;
    }

    #endregion
}
