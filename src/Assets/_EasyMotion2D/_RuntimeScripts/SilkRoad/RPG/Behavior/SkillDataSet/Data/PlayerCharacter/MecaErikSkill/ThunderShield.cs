using System;
using UnityEngine;

/// <summary>
/// 전격방패
/// </summary>
[Serializable]
public sealed class ThunderShieldData : BaseActiveSkillData
{
    #region ==================== Field ====================

    /// <summary>
    /// N% 만큼 데미지
    /// </summary>
    [SerializeField]
    float _damageMultiple;

    /// <summary>
    /// 스턴 되는 시간(초 단위)
    /// </summary>
    [SerializeField]
    float _stunTime;

    #endregion Field

    #region ==================== Property ====================

    /// <summary>
    /// N% 만큼 데미지
    /// </summary>
    public float damageMultiple { get { return _damageMultiple; } }

    /// <summary>
    /// 스턴 되는 시간(초 단위)
    /// </summary>
    public float stunTime { get { return _stunTime; } }

    #endregion Property

    #region ==================== Constructor ====================

    public override void Init()
    {
        _skillId = SkillId.A020_ThunderShield;
        _nameKey = EnumUtil.GetStringValue(this._skillId);
        _descriptionKey = EnumUtil.GetStringValue(this._skillId) + "_D";
        _skillSpriteIndex = 0;
    }

    #endregion Constructor
}
