/*
 * Holds SpreadFear's serialized stun duration. On Init it sets the skill id, name and description
 * keys, and icon sprite index.
 */
using UnityEngine;

[System.Serializable]
public sealed class SpreadFearData : BaseActiveSkillData
{
    /// <summary>
    /// The stun duration copied into the Stun entry when the controller initializes.
    /// </summary>
    [SerializeField]
    private float _stunTime;

    #region - Public Function -

    public float stunTime
    {
        get { return _stunTime; }
    }

    public override void Init()
    {
        _skillId = SkillId.A102_SpreadFear;
        _nameKey = _skillId.GetStringValue();
        _descriptionKey = _skillId.GetStringValue() + "_D";
        _skillSpriteIndex = 2;
    }

    #endregion
}
