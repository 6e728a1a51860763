/*
 * Holds the poison arrow's inspector-set damage per second, duration and tint behind read-only
 * properties. The controller negates damagePerSecond as the HP change. Init assigns the skill id,
 * a name key taken from it, that key plus "_D" as the description key, and icon index 0.
 */
using UnityEngine;
using System;

[Serializable]
public sealed class SkeletonArcherPoisonArrowData : BaseActiveSkillData
{
    // 초당 대미지.
    [SerializeField]
    private float _damagePerSecond = 0f;
    // 지속 시간.
    [SerializeField]
    private float _continuanceTime = 0f;
    // 변하는 색.
    [SerializeField]
    private Color _changingColor;

    // 초당 대미지.
    public float damagePerSecond
    {
        get
        {
            return _damagePerSecond;
        }
    }

    // 지속 시간.
    public float continuanceTime
    {
        get
        {
            return _continuanceTime;
        }
    }

    // 변할 색상
    public Color changingColor
    {
        get
        {
            return _changingColor;
        }
    }


    // DATA.
    public override void Init()
    {
        _skillId = SkillId.SkeletonArcherPoisonArrow;
        _nameKey = _skillId.GetStringValue();
        _descriptionKey = _skillId.GetStringValue() + "_D";
        // 스킬 아이콘 이미지 index.
        _skillSpriteIndex = 0;
    }
}
