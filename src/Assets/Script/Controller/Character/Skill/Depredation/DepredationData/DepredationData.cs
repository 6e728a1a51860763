/*
 * Holds the serialized tuning for the steal attack (damage multiple, gold multiple, sefirah chance
 * and maximum count), plus a runtime gold bonus multiplier that has a setter; Init sets the skill
 * id, name and description keys and sprite index 4.
 */
using System;
using UnityEngine;


[Serializable]
public sealed class DepredationData : BaseActiveSkillData
{
    [SerializeField]
    private float _damageMultiple;
    [SerializeField]
    private int _goldMultiple;
    [SerializeField]
    private float _sefirahChance;
    [SerializeField]
    private int _maxSefirahCount;

    /// <summary>
    /// Not serialized and starting at 0, so the controller's gold bonus stays off until something
    /// sets a value above 0.
    /// </summary>
    private float _addedGoldMultiple = 0;

    //프로퍼티
    public float damageMultiple { get { return _damageMultiple; } }
    public int goldMultiple { get { return _goldMultiple; } }
    public float sefirahChance { get { return _sefirahChance; } }
    public int maxSefirahCount { get { return _maxSefirahCount; } }
    public float addedGoldMultiple { get { return _addedGoldMultiple; }
                                     set { _addedGoldMultiple = value; } }


    public override void Init()
    {
        _skillId = SkillId.A124_Depredation;
        _nameKey = EnumUtil.GetStringValue( _skillId );
        _descriptionKey = EnumUtil.GetStringValue( _skillId ) + "_D";
        _skillSpriteIndex = 4;
    }

}
