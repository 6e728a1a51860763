/*
 * Skill data for the troll hero three attack, with a serialized damage multiplier, stun time and
 * stun chance. Init fixes the id, the text keys, sprite index 0 and a 250 by 60 effective range.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class TrollHeroThreeAttackData : BaseActiveSkillData
{
    [SerializeField]
    private float _damageMultiple;						//!< 기존 공격력의 몇 배
    [SerializeField]
    private float _stunTime;							//!< 스턴 시간
    [SerializeField]
    private int _stunChance;							//!< 스턴 확률

    public float damageMultiple
    {
        get { return _damageMultiple; }
    }

    public float stunTime
    {
        get { return _stunTime; }
    }

    public float stunChance
    {
        get { return _stunChance; }
    }

    public override void Init()
    {
        _skillId = SkillId.TrollHeroThreeAttack;
        _nameKey = _skillId.GetStringValue();
        _descriptionKey = _skillId.GetStringValue() + "_D";

        _skillSpriteIndex = 0;

        _effectiveRangeX = 250;
        _effectiveRangeY = 60;
    }
}
