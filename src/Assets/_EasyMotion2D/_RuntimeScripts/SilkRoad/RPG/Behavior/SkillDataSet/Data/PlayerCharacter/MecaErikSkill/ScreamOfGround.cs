/*
 * Serialized damage-multiplier data for this skill. Init sets the id, the name key from the id's
 * string value, a description key with an "_D" suffix, sprite index 2 and an effective range of
 * 240 by 90.
 */
using System;
using UnityEngine;

/// <summary>
/// 대지의 포효
/// </summary>
[Serializable]
public sealed class ScreamOfGroundData : BaseActiveSkillData
{
    #region ==================== Field ====================

    /// <summary>
    /// N% 만큼 데미지
    /// </summary>
    [SerializeField]
    float _damageMultiple;
    #endregion Field

    #region ==================== Property ====================

    /// <summary>
    /// N% 만큼 데미지
    /// </summary>
    public float damageMultiple { get { return _damageMultiple; } }

    #endregion Property

    #region ==================== Constructor ====================

    public override void Init()
    {
        _skillId = SkillId.A022_ScreamOfGround;
        _nameKey = EnumUtil.GetStringValue(this._skillId);
        _descriptionKey = EnumUtil.GetStringValue(this._skillId) + "_D";
        _skillSpriteIndex = 2;
        _effectiveRangeX = 240;
        _effectiveRangeY = 90;
    }

    #endregion Constructor
}
