using UnityEngine;

/// <summary>
/// 기본 업적 보상 클래스
/// </summary>
public abstract class BaseAchievementReward
{
	/* 필드 변수 */
	protected AchievementRewardType _type;
	protected string _descriptionKey;
	protected bool _isContinuous;
	protected bool _isFirst;

	

	/* 프로퍼티 변수 */

	public AchievementRewardType type
	{
		get
		{
			return _type;
		}
	}

	public string description
	{
		get
		{
			return GetDescription();
		}
	}

	public bool isContinuous
	{
		get
		{
			return _isContinuous;
		}
	}


	/* 추상 함수 */
	/// <summary>
	/// _descriptionKey의 설명 문장을 만들어서 반환
	/// </summary>
	protected abstract string GetDescription();

	/// <summary>
	///	해당 업적의 보상을 게임에 반영
	/// </summary>
    public abstract void ApplyReward();



    /* 함수 */
	public virtual void ReleaseSelf()
    {
        _descriptionKey = null;
    }
}
