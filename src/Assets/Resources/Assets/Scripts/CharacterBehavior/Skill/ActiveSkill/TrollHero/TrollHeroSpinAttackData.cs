/*
 * Skill data for the troll hero spin attack. The damage multiplier and hit interval come from
 * serialized fields. Init fixes the id, the name key, the description key (the id string plus
 * "_D"), sprite index 0 and a 200 by 30 effective range.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class TrollHeroSpinAttackData : BaseActiveSkillData
{
    [SerializeField]
    private float _damageMultiple;						//!< 기존 공격력의 몇 배
    [SerializeField]
    private float _hitInterval;							//!< 타격 간격

    public float damageMultiple
    {
        get { return _damageMultiple; }
    }

    public float hitInterval
    {
        get { return _hitInterval; }
    }

    public override void Init()
    {
        _skillId = SkillId.TrollHeroSpinAttack;
        _nameKey = _skillId.GetStringValue();
        _descriptionKey = _skillId.GetStringValue() + "_D";

        _skillSpriteIndex = 0;

        _effectiveRangeX = 200;
        _effectiveRangeY = 30;
    }
}
