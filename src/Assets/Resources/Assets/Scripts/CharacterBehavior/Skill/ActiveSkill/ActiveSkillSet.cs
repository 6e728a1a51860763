/*
 * Holds one active skill's serialized id and acquired level, and fetches its shared skill data
 * from SkillDataPool whenever it is initialized. Each initialization also clears the per-instance
 * bonus cool time and power, so bonuses must be applied after Init or after changing the skill id.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class ActiveSkillSet
{
    [SerializeField]
    private ActiveSkillId _skillId;
    [SerializeField]
    private int _acquiredLevel;

    /// <summary>
	/// 기타 참조
	/// </summary>
    private BaseActiveSkillData _skillData;
    private float _additionalCoolTime;
    private float _additionalPower;
    /// <summary>
    /// Remembered so the parameterless Init, reached through the constructor or the skillId setter,
    /// reloads data for the same side; false until Init(bool) sets it.
    /// </summary>
    private bool _isEnemy;

	/// <summary>
	/// 생성자
	/// </summary>
	public ActiveSkillSet(ActiveSkillId skillId)
	{
		_skillId = skillId;
        _acquiredLevel = 1;
        
        Init();
	}

    #region Property

    public ActiveSkillId skillId
    {
        get { return _skillId; }
        // Reassigning the id wipes any bonus cool time and power and reloads data using the stored
        // enemy flag.
        set { _skillId = value; Init(); }
    }

    public int acquiredLevel
    {
        get { return _acquiredLevel; }
    }

    public BaseActiveSkillData skillData
    {
        get { return _skillData; }
    }

    public float additionalCoolTime
    {
        get { return _additionalCoolTime; }
        set { _additionalCoolTime = value; }
    }

    public float additionalPower
    {
        get { return _additionalPower; }
        set { _additionalPower = value; }
    }

    #endregion

	/// <summary>
	/// 복제 함수 (스킬 데이터는 공유)
	/// </summary>
	public ActiveSkillSet Clone()
	{
        // Copies every field, so both copies reference the same skill data object while the bonus
        // values are copied.
        return (ActiveSkillSet)MemberwiseClone();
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
    private void Init()
    {
        Init(_isEnemy);
    }

	/// <summary>
	/// 초기화 함수 (아이디 지정됨)
	/// </summary>
    public void Init(bool isEnemy)
    {
        _additionalCoolTime = 0f;
        _additionalPower = 0f;

        _isEnemy = isEnemy;

        // The active id is converted to the general SkillId and the pooled result is cast to the
        // active data type.
        _skillData = (BaseActiveSkillData)SkillDataPool.instance.GetSkillData((SkillId)_skillId, isEnemy);
    }
}
