/*
 * Serialized data for the shockwave skill. damageMultiple scales the caster's total attack, and
 * Init fixes the skill id, the name and description keys derived from it, sprite index 3, and a 40
 * by 30 range that the controller uses as each wave's hit box.
 */
using System;
using UnityEngine;

/// <summary>
/// 지진파
/// </summary>
[Serializable]
public sealed class EarthquakeData : BaseActiveSkillData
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
        _skillId = SkillId.A003_Earthquake;
        _nameKey = EnumUtil.GetStringValue(this._skillId);
        _descriptionKey = EnumUtil.GetStringValue(this._skillId) + "_D";
        _skillSpriteIndex = 3;
        _effectiveRangeX = 40;
        _effectiveRangeY = 30;
    }

    #endregion Constructor
}
