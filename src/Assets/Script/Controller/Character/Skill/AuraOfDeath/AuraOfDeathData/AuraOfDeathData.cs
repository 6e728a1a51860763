/*
 * Holds the serialized tuning for the self buff (attack and moving-speed percentages and the buff
 * duration), exposed read-only, while Init sets the skill id, name and description keys derived
 * from it, and sprite index 1.
 */
using System;
using UnityEngine;


[Serializable]
public sealed class AuraOfDeathData : BaseActiveSkillData
{
    [SerializeField]
    private float _powerUpPercent;
    [SerializeField]
    private float _movingSpdUpPercent;
    [SerializeField]
    private float _continuanceTime;

    public float powerUpPercent { get { return _powerUpPercent; } }
    public float movingSpdUpPercent { get { return _movingSpdUpPercent; } }
    public float continuanceTime { get { return _continuanceTime; } }


    public override void Init()
    {
        _skillId = SkillId.A121_AuraOfDeath;
        _nameKey = EnumUtil.GetStringValue( _skillId );
        _descriptionKey = EnumUtil.GetStringValue( _skillId ) + "_D";
        _skillSpriteIndex = 1;
    }
}
