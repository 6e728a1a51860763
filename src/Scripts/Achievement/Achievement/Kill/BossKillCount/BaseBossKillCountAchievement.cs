using UnityEngine;

using CodeStage.AntiCheat.Storage;
using CodeStage.AntiCheat.Time;
using GamesCore;
using Dradaro;

/// <summary>
/// 보스를 잡는 횟수
/// </summary>
public abstract class BaseBossKillCountAchievement : BaseCountAchievement
{
	/* 필드 변수 */
	protected CharacterType _bossType;
	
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
		base._type = AchievementType.BossKillCount;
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


	public AchievementStateType CheckAchievement(CharacterType characterType)
	{
		int currentCount = 0;
		if (_bossType == characterType)
		{
			switch (characterType)
			{
				//칼리이온
				case CharacterType.Orc_Hero:
					currentCount = GameManager.instance.commonSaveData._kalrieonKill;
					break;

				//라움
				case CharacterType.Bomb_Goblin:
					currentCount = GameManager.instance.commonSaveData._raumKill;
					break;

				//산구스
				case CharacterType.Orc_Hero_Wizard:
					currentCount = GameManager.instance.commonSaveData._sanguisKill;
					break;

				//라볼라스
				case CharacterType.Troll_Hero:
					currentCount = GameManager.instance.commonSaveData._labolsKill;
					break;

				//하우레스
				case CharacterType.Stone_Golem:
					currentCount = GameManager.instance.commonSaveData._hauresKill;
					break;

				//아스타로스
				case CharacterType.Skeleton_Hero:
					currentCount = GameManager.instance.commonSaveData._astarothKill;
					break;

				//오큘러스
				case CharacterType.Oculus:
					currentCount = GameManager.instance.commonSaveData._oculusKill;
					break;

				//이난나
				case CharacterType.Inanna:
					currentCount = GameManager.instance.commonSaveData._inannaKill;
					break;
			}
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
