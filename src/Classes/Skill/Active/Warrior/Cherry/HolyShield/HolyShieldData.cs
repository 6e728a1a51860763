/*
 * Holds the serialized holy-shield duration, exposed read-only. Init fixes the skill id, sprite
 * index and the name and description keys.
 */
using UnityEngine;

[System.Serializable]
public sealed class HolyShieldData : BaseActiveSkillData
{
    [SerializeField] private float _continuanceTime;

    public float continuanceTime { get { return _continuanceTime; } }

    public override void Init()
    {
        _skillId = SkillId.A063_HolyShield;
        _nameKey = EnumUtil.GetStringValue(_skillId);
        _descriptionKey = EnumUtil.GetStringValue(_skillId) + "_D";
        _skillSpriteIndex = 3;
    }
}
