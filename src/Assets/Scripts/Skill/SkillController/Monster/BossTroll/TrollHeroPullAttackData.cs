/*
 * Carries tuning for the troll boss's pull attack. The damage multiple and stun duration come from
 * the inspector, while Init fixes the skill id, localisation keys and sprite index, plus an
 * effective range of 300 horizontally and 50 vertically.
 */
using UnityEngine;


[System.Serializable]
public sealed class TrollHeroPullAttackData : BaseActiveSkillData
{
    #region Field
    [SerializeField] float _damageMultiple;
    [SerializeField] float _stunTime;
    #endregion


    #region Constructor
    public TrollHeroPullAttackData()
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
    #endregion


    #region Init Method
    public override void Init()
    {
        _skillId = SkillId.TrollHeroPullAttack;
        _nameKey = EnumUtil.GetStringValue(_skillId);
        _descriptionKey = EnumUtil.GetStringValue(_skillId) + "_D";
        _skillSpriteIndex = 0;
        // These reach values are written each time Init runs, so they replace whatever the range
        // fields held before.
        _effectiveRangeX = 300;
        _effectiveRangeY = 50;
    }
    #endregion
}
