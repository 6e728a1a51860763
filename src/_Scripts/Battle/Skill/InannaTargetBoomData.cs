using UnityEngine;
using System;

[Serializable]
public sealed class InannaTargetBoomData : BaseActiveSkillData
{
    // 주문력 또는 마법력 참조 데미지 배율.		
    [SerializeField]
    private float _damageMultiple = 0;

    // 주문력 또는 마법력 참조 데미지 배율.
    public float damageMultiple
    {
        get
        {
            return _damageMultiple;
        }
    }

    // DATA.
    public override void Init()
    {
        _skillId = SkillId.InannaTargetBoom;
        _nameKey = _skillId.GetStringValue();
        _descriptionKey = _skillId.GetStringValue() + "_D";
        _skillSpriteIndex = 0;
        _effectiveRangeX = 80;
        _effectiveRangeY = 30;
    }
}
