using UnityEngine;

using CodeStage.AntiCheat.Storage;
using CodeStage.AntiCheat.Time;
using GamesCore;
using Dradaro;

/// <summary>
/// 기본 레벨업 업적 클래스
/// </summary>
public abstract class BaseLevelUpAchievement : BaseAchievementData
{
	/* delegate */


	/* constant */


	/* enum */


	/* public - 인스펙터 노출 변수 */


	/* public - 프로퍼티 변수 */


	/* public - 필드 변수 */


	/* protected - 인스펙터 노출 변수 */

	[SerializeField]
	protected int _checkLevel;
	[SerializeField]
	protected bool _isAll;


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
		if (_checkLevel <= 0)
			_checkLevel = 1;

		_type = AchievementType.LevelUp;
		base.Init ();
	}


	/* public - [정적] 함수 */


	/* protected - [abstract & virtual] 함수 */
	protected override string GetDescription()
	{
		string key = null;
		if (_isAll)
			key = "LevelUpAch_D_01";
		else
			key = "LevelUpAch_D_02";

		string description = string.Format(TextManager.GetText(key), _checkLevel);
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
			int[] mercenariesLevel = GameManager.instance.currentProfile._mercenariesLevel;
			int levelUpMercaneries = 0;

			foreach (var level in mercenariesLevel)
			{
				if (_checkLevel <= level)
					++levelUpMercaneries;
			}

			if (_isAll)
			{
				if (mercenariesLevel.Length == levelUpMercaneries)
				{
					_achievementState = AchievementStateType.Clear;
					GameManager.instance.SetAchievementState(id, _achievementState);
				}
			
				float per = levelUpMercaneries * 100f / mercenariesLevel.Length;
				GameCenterAdaptor.instance.UpdateAchievement(_id, per);
			}
			else
			{
				if (0 < levelUpMercaneries)
				{
					_achievementState = AchievementStateType.Clear;
					GameManager.instance.SetAchievementState(id, _achievementState);
					GameCenterAdaptor.instance.UpdateAchievement(_id, 100f);
				}
			}
		}

		return _achievementState;	
	}
	/* public - 함수 */


    /* protected - 함수 */


    /* private - 함수 */



    /* 코루틴 */


    /* delegate 함수 */

}
