/*
 * Holds GodBlessing's serialized revive HP percentage. On Init it sets the skill id, string keys
 * and icon sprite index.
 */
using UnityEngine;

[System.Serializable]
public sealed class GodBlessingData : BaseActiveSkillData
{
    /// <summary>
    /// This is a percent of max HP; GodBlessingController multiplies it by 0.01.
    /// </summary>
    [SerializeField]
    private float _recoveryHpPercent;

    #region - Public Function -

    public float recoveryHpPercent
    {
        get { return _recoveryHpPercent; }
    }

    public override void Init()
    {
        _skillId = SkillId.A065_GodBlessing;
        _nameKey = _skillId.GetStringValue();
        _descriptionKey = _skillId.GetStringValue() + "_D";
        _skillSpriteIndex = 5;
    }

    #endregion
}
