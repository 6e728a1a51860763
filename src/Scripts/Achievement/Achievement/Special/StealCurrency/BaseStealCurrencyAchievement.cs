using UnityEngine;

using CodeStage.AntiCheat.Storage;
using CodeStage.AntiCheat.Time;
using GamesCore;
using Dradaro;

/// <summary>
/// 화폐 갈취 횟수
/// </summary>
public abstract class BaseStealCurrencyAchievement : BaseCountAchievement
{
	/* 필드 변수 */
	[SerializeField]
	protected CurrencyType _currencyType;
	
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
		_type = AchievementType.StealCurrency;

		if (_currencyType == CurrencyType.None)
			_currencyType = CurrencyType.Gold;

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
		int currentCount = 0; 
		switch (_currencyType)
		{
			case CurrencyType.Gold:
				currentCount = GameManager.instance.commonSaveData._stealGold;
				break;
		}
	
		return CheckCount(currentCount);
	}
	/* public - 함수 */


	/* protected - 함수 */


	/* private - 함수 */



	/* 코루틴 */


	/* 유니티 에디터 전용 */


	/* delegate 함수 */
}
