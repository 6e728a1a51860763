/*
 * Holds HealWind's serialized healing percentage. On Init it sets the skill id, name and
 * description keys, and icon sprite index.
 */
using UnityEngine;

[System.Serializable]
public sealed class HealWindData : BaseActiveSkillData
{
    [SerializeField]
    private float _healingPercent;

    #region - Public Function -

    public float healingPercent
    {
        get { return _healingPercent; }
    }

    public override void Init()
    {
        _skillId = SkillId.A061_HealWind;
        _nameKey = _skillId.GetStringValue();
        _descriptionKey = _skillId.GetStringValue() + "_D";
        _skillSpriteIndex = 1;
    }

    #endregion
}
