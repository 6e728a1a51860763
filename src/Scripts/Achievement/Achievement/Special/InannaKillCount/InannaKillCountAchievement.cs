using UnityEngine;

using CodeStage.AntiCheat.Storage;
using CodeStage.AntiCheat.Time;
using GamesCore;
using Dradaro;

/// <summary>
/// 이난나 처치
/// </summary>
public abstract class BaseInannaKillCountAchievement : BaseBossKillCountAchievement
{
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
		_bossType = CharacterType.Inanna;
		base.Init();
	}


	/* public - [정적] 함수 */


	/* protected - [abstract & virtual] 함수 */
	protected override string GetDescription()
	{
		string description = string.Format(TextManager.GetText("InannaKillCountAch_D"), _checkCount);
		return description;
	}


	/* protected - 함수 */


	/* private - 함수 */


	/* 코루틴 */


	/* 유니티 에디터 전용 */


	/* delegate 함수 */




	/* class */


	/* public - 함수 */


	/* protected - 함수 */


	/* private - 함수 */



	/* 코루틴 */


	/* 유니티 에디터 전용 */


	/* delegate 함수 */
}
