using UnityEngine;

using CodeStage.AntiCheat.Storage;
using CodeStage.AntiCheat.Time;
using GamesCore;
using Dradaro;

/// <summary>
/// 기본 상태 이상 유지 시간 업적 클래스
/// </summary>
public abstract class BaseConditionEffectTimeAchievement : BaseAchievementData
{
	/* delegate */


	/* constant */


	/* enum */


	/* public - 인스펙터 노출 변수 */


	/* public - 프로퍼티 변수 */


	/* public - 필드 변수 */


	/* protected - 인스펙터 노출 변수 */

	protected ConditionEffectType _effectType;
	[SerializeField]
	protected int _continuanceTime;


	/* public - 프로퍼티 변수 */

	public int continuanceTime
	{
		get
		{
			return _continuanceTime;
		}
	}


	/* protected - 필드 변수 */


	/* private - 인스펙터 노출 변수 */


	/* private - 프로퍼티 변수 */


	/* private - 필드 변수 */



	/* 유니티 예약 함수 */


	/* public - 유니티 예약 함수 */


	/* public - [abstract & virtual] 함수 */


	/* public - 함수 */
	public override void Init()
	{
		if (_continuanceTime <= 0)
			_continuanceTime = 1;

		_type = AchievementType.ConditionEffectTime;
		base.Init ();
	}


	/* public - [정적] 함수 */


	/* protected - [abstract & virtual] 함수 */

	/* protected - 함수 */


	/* private - 함수 */


	/* 코루틴 */


	/* 유니티 에디터 전용 */


	/* delegate 함수 */




	/* class */


	public AchievementStateType CheckAchievement(ConditionEffectType effectType, int time)
	{
		if (_achievementState == AchievementStateType.Close
			&& _effectType == effectType && _continuanceTime <= time)
		{
			_achievementState = AchievementStateType.Clear;
			GameManager.instance.SetAchievementState(_id, _achievementState);
			GameCenterAdaptor.instance.UpdateAchievement(_id, 100f);
		}

		return _achievementState;	
	}
	/* public - 함수 */


	/* protected - 함수 */


    /* private - 함수 */



    /* 코루틴 */


    /* delegate 함수 */

}
