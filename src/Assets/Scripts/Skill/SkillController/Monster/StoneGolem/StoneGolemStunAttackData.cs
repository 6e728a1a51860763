/*
 * Holds the stun strike's inspector-set damage multiple, stun duration and stun chance. Init fixes
 * the skill id, localisation keys and sprite index, plus a melee invoking range of 250 that the
 * controller halves to size its hit box.
 */
using UnityEngine;


[System.Serializable]
public sealed class StoneGolemStunAttackData : BaseActiveSkillData
{
    #region Field
    [SerializeField] float _damageMultiple;
    [SerializeField] float _stunTime;
    /// <summary>
    /// A whole-number percentage that the controller compares against a roll of 0 to 99. The
    /// property below exposes it as a float.
    /// </summary>
    [SerializeField] int _stunChance;
    #endregion


    #region Constructor
    public StoneGolemStunAttackData()
    {

    }
    #endregion


    #region Property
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
    #endregion


    #region Init Method
    public override void Init()
    {
        _skillId = SkillId.StoneGolemStunAttack;
        _nameKey = EnumUtil.GetStringValue(_skillId);
        _descriptionKey = EnumUtil.GetStringValue(_skillId) + "_D";
        _skillSpriteIndex = 0;
        // The controller centres its hit box half this distance ahead of the golem, so 250 gives a
        // centre 125 in front.
        _invokingRange = 250;
        _invokingRangeType = AttackRangeType.Melee;
    }
    #endregion

}
