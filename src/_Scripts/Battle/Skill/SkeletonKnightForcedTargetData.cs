/*
 * Holds the forced-target buff's inspector-set values behind read-only properties. The controller
 * writes powerUpPercent and movingSpdUpPercent as Percent values into the attack and moving speed
 * entries. It uses continuanceTime as the duration of all three entries and tints the attack entry
 * with changingColor. Init sets the id, the name key, the description key (name key plus "_D") and
 * icon index 0.
 */
using UnityEngine;
using System;

[Serializable]
public sealed class SkeletonKnightForcedTargetData : BaseActiveSkillData
{
    // 공격력 증가율.
    [SerializeField]
    private float _powerUpPercent = 0f;
    // 이동속도 증가율.
    [SerializeField]
    private float _movingSpdUpPercent = 0f;
    // 지속 시간.
    [SerializeField]
    private float _continuanceTime = 0f;
    // 변하는 색상.
    [SerializeField]
    private Color _changingColor;

    // 공격력 증가율.
    public float powerUpPercent
    {
        get
        {
            return _powerUpPercent;
        }
    }

    // 이동속도 증가율.
    public float movingSpdUpPercent
    {
        get
        {
            return _movingSpdUpPercent;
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

    // 변할 색상.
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
        _skillId = SkillId.SkeletonKnightForedTarget;
        _nameKey = _skillId.GetStringValue();
        _descriptionKey = _skillId.GetStringValue() + "_D";
        // 스킬 아이콘 이미지 index.
        _skillSpriteIndex = 0;
    }
}
