/*
 * Holds MadSlayer's serialized buff values. On Init it sets the skill id, string keys and icon
 * sprite index.
 */
using UnityEngine;

[System.Serializable]
public sealed class MadSlayerData : BaseActiveSkillData
{
    /// <summary>
    /// Applied to attack speed as a Percent value.
    /// </summary>
    [SerializeField]
    private float _attackSpdUpPercent;
    /// <summary>
    /// Applied to critical chance as a Constant value.
    /// </summary>
    [SerializeField]
    private float _criticalUpConstant;
    /// <summary>
    /// The duration of both stat entries, also written to the MadSlayerBuff effect length.
    /// </summary>
    [SerializeField]
    private float _continuanceTime; 

    #region - Public Function -

    public float attackSpdUpPercent
    {
        get { return _attackSpdUpPercent; }
    }

    public float criticalUpConstant
    {
        get { return _criticalUpConstant; }
    }

    public float continuanceTime
    {
        get { return _continuanceTime; }
    }

    public override void Init()
    {
        _skillId = SkillId.A104_MadSlayer;
        _nameKey = _skillId.GetStringValue();
        _descriptionKey = _skillId.GetStringValue() + "_D";
        _skillSpriteIndex = 4;
    }

    #endregion
}
