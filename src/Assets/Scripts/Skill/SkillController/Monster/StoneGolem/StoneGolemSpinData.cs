/*
 * Holds the spin's inspector-set damage multiple and hit interval. Init fixes the skill id,
 * localisation keys and sprite index, plus a 200 by 50 effective range that the spin controller
 * uses as the half sizes of its hit box.
 */
using UnityEngine;


[System.Serializable]
public sealed class StoneGolemSpinData : BaseActiveSkillData
{
    #region Field
    [SerializeField] float _damageMultiple;
    [SerializeField] float _hitInterval;
    #endregion


    #region Constructor
    public StoneGolemSpinData()
    {

    }
    #endregion


    #region Property
    public float damageMultiple
    {
        get { return _damageMultiple; }
    }

    public float hitInterval
    {
        // Seconds between damage ticks in the spin controller's coroutine.
        get { return _hitInterval; }
    }
    #endregion


    #region Init Method
    public override void Init()
    {
        _skillId = SkillId.StoneGolemSpin;
        _nameKey = EnumUtil.GetStringValue(_skillId);
        _descriptionKey = EnumUtil.GetStringValue(_skillId) + "_D";
        _skillSpriteIndex = 0;
        _effectiveRangeX = 200;
        _effectiveRangeY = 50;
    }
    #endregion
}
