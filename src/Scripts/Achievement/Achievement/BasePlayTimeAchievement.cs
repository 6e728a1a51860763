using UnityEngine;

using CodeStage.AntiCheat.Storage;
using CodeStage.AntiCheat.Time;
using GamesCore;
using Dradaro;

/// <summary>
/// 기본 플레이 시간 업적 클래스
/// </summary>
public abstract class BasePlayTimeAchievement : BaseAchievementData
{
	/* delegate */


	/* constant */


	/* enum */


	/* public - 인스펙터 노출 변수 */


	/* public - 프로퍼티 변수 */


	/* public - 필드 변수 */


	/* protected - 인스펙터 노출 변수 */


	[SerializeField]
	protected float _checkHours;


	/* protected - 프로퍼티 변수 */


	/* protected - 필드 변수 */

	protected float _checkSeconds;


	/* private - 인스펙터 노출 변수 */


	/* private - 프로퍼티 변수 */


	/* private - 필드 변수 */



	/* 유니티 예약 함수 */


	/* public - 유니티 예약 함수 */


	/* public - [abstract & virtual] 함수 */


	/* public - 함수 */
	public override void Init()
	{
		if (_checkHours <= 0)
			_checkHours = 1f;

		_type = AchievementType.PlayTime;
		_checkSeconds = _checkHours * 60f * 60f;
		base.Init ();
	}


	/* public - [정적] 함수 */


	/* protected - [abstract & virtual] 함수 */
	protected override string GetDescription()
	{
		string description = string.Format(TextManager.GetText("PlayTimeAch_D"), _checkHours);
		return description;
	}


	/* protected - 함수 */


	/* private - 함수 */


	/* 코루틴 */


	/* 유니티 에디터 전용 */


	/* delegate 함수 */




	/* class */


	public AchievementStateType CheckAchievement()
	{
		if (_achievementState == AchievementStateType.Close)
		{
			float currentOwnedHours = GameManager.instance.commonSaveData._totalPlayTime;
			if (_checkSeconds <= currentOwnedHours)
			{
				_achievementState = AchievementStateType.Clear;
				GameManager.instance.SetAchievementState(_id, _achievementState);
			}

			float per = (currentOwnedHours * 100f) / _checkSeconds;
			GameCenterAdaptor.instance.UpdateAchievement(_id, per);
		}

		return _achievementState;
	}
	/* public - 함수 */


    /* protected - 함수 */


    /* private - 함수 */



    /* 코루틴 */


    /* delegate 함수 */

}
