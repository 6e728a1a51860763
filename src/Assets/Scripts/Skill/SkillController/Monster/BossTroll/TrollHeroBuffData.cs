/*
 * Holds the inspector-set tuning for the troll boss's self buff and exposes the power-up percent,
 * duration and tint as read-only properties. Init stamps the skill id, derives the localisation
 * keys from it and sets the sprite index.
 */
using UnityEngine;


[System.Serializable]
public sealed class TrollHeroBuffData : BaseActiveSkillData
{
    #region Field
    [SerializeField] float _powerUpPercent;
    [SerializeField] float _continuanceTime;
    [SerializeField] Color _changingColor;
    #endregion


    #region Constructor
    public TrollHeroBuffData()
    {

    }
    #endregion


    #region Property
    public float powerUpPercent
    {
        get { return _powerUpPercent; }
    }
    
    public float continuanceTime
    {
        get { return _continuanceTime; }
    }

    public Color changingColor
    {
        get { return _changingColor; }
    }
    #endregion


    #region Init Method
    public override void Init()
    {
        _skillId = SkillId.TrollHeroBuff;
        // The description key is the name key with "_D" appended, so a name key K gives K_D.
        _nameKey = EnumUtil.GetStringValue(_skillId);
        _descriptionKey = EnumUtil.GetStringValue(_skillId) + "_D";
        _skillSpriteIndex = 0;
    }
    #endregion
}
