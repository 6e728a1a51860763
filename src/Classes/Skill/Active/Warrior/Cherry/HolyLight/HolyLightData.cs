/*
 * Holds the serialized holy-light tuning, exposed read-only. Init fixes the skill id, sprite index
 * and the name and description keys derived from that id.
 */
using UnityEngine;

[System.Serializable]
public sealed class HolyLightData : BaseActiveSkillData
{
    /// <summary>
    /// Multiplier on the invoker's total attack when HolyLightController computes damage.
    /// </summary>
    [SerializeField] private float _damageMultiple;
    /// <summary>
    /// Stun duration placed in the second payload entry.
    /// </summary>
    [SerializeField] private float _stunTime;

    public float damageMultiple { get { return _damageMultiple; } }
    public float stunTime { get { return _stunTime; } }

    public override void Init()
    {
        _skillId = SkillId.A064_HolyLight;
        _nameKey = EnumUtil.GetStringValue(_skillId);
        _descriptionKey = EnumUtil.GetStringValue(_skillId) + "_D";
        _skillSpriteIndex = 4;
    }
}
