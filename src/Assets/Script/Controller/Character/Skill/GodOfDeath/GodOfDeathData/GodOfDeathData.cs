/*
 * Holds the serialized tuning for this skill (a death chance, a damage multiple and a stun time),
 * exposed read-only, while Init sets the skill id, name and description keys derived from it, and
 * sprite index 5.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class GodOfDeathData : BaseActiveSkillData {
    //*****************************************************************
    //Variation
    //*****************************************************************
    [SerializeField]
    private float _deathChance;
    [SerializeField]
    private float _damageMultiple;
    /// <summary>
    /// Stored as an int; the stunTime property widens it to float.
    /// </summary>
    [SerializeField]
    private int _stunTime;

    //*****************************************************************
    //Property
    //*****************************************************************
    public float deathChance { get { return _deathChance; } }
    public float damageMultiple { get { return _damageMultiple; } }
    public float stunTime { get { return _stunTime; } }

    //*****************************************************************
    //Public
    //*****************************************************************
    public override void Init() {
        _skillId = SkillId.A125_GodOfDeath;
        _nameKey = EnumUtil.GetStringValue ( _skillId );
        _descriptionKey = EnumUtil.GetStringValue( _skillId ) + "_D";
        _skillSpriteIndex = 5;
    }
}
