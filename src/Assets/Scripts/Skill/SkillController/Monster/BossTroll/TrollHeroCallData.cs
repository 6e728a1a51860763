/*
 * Stores the inspector-set list of character types the troll boss summons. Init sets the summon
 * skill's id, its localisation keys and its sprite index.
 */
using UnityEngine;


[System.Serializable]
public sealed class TrollHeroCallData : BaseActiveSkillData
{
    #region Field
    [SerializeField] CharacterType[] _monsters;
    #endregion


    #region Constructor
    public TrollHeroCallData()
    {

    }
    #endregion


    #region Property
    /// <summary>
    /// Returns the serialized array itself, so a caller that modifies its elements changes the
    /// stored configuration.
    /// </summary>
    public CharacterType[] monsters
    {
        get { return _monsters; }
    }
    #endregion


    #region Init Method
    public override void Init()
    {
        _skillId = SkillId.TrollHeroCall;
        _nameKey = EnumUtil.GetStringValue(_skillId);
        _descriptionKey = EnumUtil.GetStringValue(_skillId) + "_D";
        _skillSpriteIndex = 0;
    }
    #endregion
}
