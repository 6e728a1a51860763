/*
 * Serialized data for this skill, holding a duration in seconds. Init fixes the skill id, the name
 * key from the id's string value, a description key with an "_D" suffix and sprite index 5, and
 * leaves the effective range fields untouched.
 */
using System;
using UnityEngine;

/// <summary>
/// 수호신
/// </summary>
[Serializable]
public sealed class GodOfDefenseData : BaseActiveSkillData
{
    #region ==================== Field ====================

    /// <summary>
    /// 지속 시간(초 단위)
    /// </summary>
    [SerializeField]
    float _continuanceTime;

    #endregion Field

    #region ==================== Property ====================

    /// <summary>
    /// 지속 시간(초 단위)
    /// </summary>
    public float continuanceTime { get { return _continuanceTime; } }

    #endregion Property

    #region ==================== Constructor ====================

    public override void Init()
    {
        _skillId = SkillId.A025_GodOfDefense;
        _nameKey = EnumUtil.GetStringValue(this._skillId);
        _descriptionKey = EnumUtil.GetStringValue(this._skillId) + "_D";
        _skillSpriteIndex = 5;
    }

    #endregion Constructor
}
