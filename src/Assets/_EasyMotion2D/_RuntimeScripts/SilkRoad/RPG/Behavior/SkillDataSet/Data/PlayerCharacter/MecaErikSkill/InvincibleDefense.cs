using System;
using UnityEngine;

/// <summary>
/// 절대방어
/// </summary>
[Serializable]
public sealed class InvincibleDefenseData : BaseActiveSkillData
{
    #region ==================== Field ====================

    /// <summary>
    /// N% 만큼 방어력 증가시킴
    /// </summary>
    [SerializeField]
    float _defenseUpPercent;
    /// <summary>
    /// 지속 시간(초 단위)
    /// </summary>
    [SerializeField]
    float _continuanceTime;

    #endregion Field

    #region ==================== Property ====================

    /// <summary>
    /// N% 만큼 방어력 증가시킴
    /// </summary>
    public float defenseUpPercent { get { return _defenseUpPercent; } }
    /// <summary>
    /// 지속 시간(초 단위)
    /// </summary>
    public float continuanceTime { get { return _continuanceTime; } }

    #endregion Property

    #region ==================== Constructor ====================

    public override void Init()
    {
        _skillId = SkillId.A021_InvincibleDefense;
        _nameKey = EnumUtil.GetStringValue(this._skillId);
        _descriptionKey = EnumUtil.GetStringValue(this._skillId) + "_D";
        _skillSpriteIndex = 1;
    }

    #endregion Constructor
}
