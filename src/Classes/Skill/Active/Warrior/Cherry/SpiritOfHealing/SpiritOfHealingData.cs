/*
 * Holds the serialized spirit-of-healing multiplier, exposed read-only. Init fixes the skill id,
 * sprite index and the name and description keys.
 */
using UnityEngine;

[System.Serializable]
public sealed class SpiritOfHealingData : BaseActiveSkillData
{
    [SerializeField] private float _healingMultiple;

    public float healingMultiple { get { return _healingMultiple; } }

    public override void Init()
    {
        _skillId = SkillId.A060_SpiritOfHealing;
        _nameKey = EnumUtil.GetStringValue(_skillId);
        _descriptionKey = EnumUtil.GetStringValue(_skillId) + "_D";
        _skillSpriteIndex = 0;
    }
}
