using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Storage;
using CodeStage.AntiCheat.Time;
using GamesCore;
using Dradaro;

/// <summary>
/// 모든 건물 방문
/// </summary>
public abstract class BaseAllBuildingVisitAchievement : BaseAchievementData
{
	/* 필드 변수 */
	
	/* 프로퍼티 변수 */


	/* delegate */


	/* constant */


	/* enum */


	/* public - 인스펙터 노출 변수 */


	/* public - 프로퍼티 변수 */
	

	/* public - 필드 변수 */


	/* protected - 인스펙터 노출 변수 */


	/* protected - 프로퍼티 변수 */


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
		_type = AchievementType.AllBuildingVisit;
		base.Init();
	}


	/* public - [정적] 함수 */


	/* protected - [abstract & virtual] 함수 */
	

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
			bool isVisitedAllBuilding = true;
			if (isVisitedAllBuilding)
			{
				_achievementState = AchievementStateType.Clear;
				GameManager.instance.SetAchievementState(_id, _achievementState);
			}
		}

		return _achievementState;
	}
	/* public - 함수 */


	/* protected - 함수 */


	/* private - 함수 */



	/* 코루틴 */


	/* 유니티 에디터 전용 */


	/* delegate 함수 */
}
