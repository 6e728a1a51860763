/*
 * Pairs a serialized passive skill id and level with shared data fetched from SkillDataPool by
 * Init. No constructor is shown, so skill data stays null until Init is called.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class PassiveSkillSet
{
    [SerializeField]
    private PassiveSkillId _skillId;
    [SerializeField]
    private int _acquiredLevel;

    private BasePassiveSkillData _skillData;

    #region Property

    public SkillId skillId
    {
        get { return (SkillId)_skillId; }
    }

    public int acquiredLevel
    {
        get { return _acquiredLevel; }
    }

    public BasePassiveSkillData skillData
    {
        get { return _skillData; }
    }

    #endregion

    /// <summary>
    /// 복제 함수 (스킬 데이터는 공유)
    /// </summary>
    public PassiveSkillSet Clone()
    {
        // Both copies reference the same skill data object.
        return (PassiveSkillSet)MemberwiseClone();
    }

    /// <summary>
    /// 소멸자
    /// </summary>
    public void ReleaseSelf()
    {
        _skillData = null;
    }

    /// <summary>
    /// 초기화 함수
    /// </summary>
    public void Init(bool isEnemy)
    {
        // The enemy flag is only forwarded to the pool, not stored.
        _skillData = (BasePassiveSkillData)SkillDataPool.instance.GetSkillData(skillId, isEnemy);
    }
}
