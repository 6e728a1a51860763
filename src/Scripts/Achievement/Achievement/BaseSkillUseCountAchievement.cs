using UnityEngine;

using CodeStage.AntiCheat.Storage;
using CodeStage.AntiCheat.Time;
using GamesCore;
using Dradaro;

/// <summary>
/// 기본 스킬 사용 횟수 업적 클래스
/// </summary>
public abstract class BaseSkillUseCountAchievement : BaseCountAchievement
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

	protected ActiveSkillId _skillId;


	/* private - 인스펙터 노출 변수 */


	/* private - 프로퍼티 변수 */


	/* private - 필드 변수 */



	/* 유니티 예약 함수 */


	/* public - 유니티 예약 함수 */


	/* public - [abstract & virtual] 함수 */


	/* public - 함수 */
	public override void Init()
	{
		base._type = AchievementType.SkillUseCount;
		base.Init();
	}


	/* public - [정적] 함수 */


	/* protected - [abstract & virtual] 함수 */
	protected override string GetDescription()
	{
		string skillName = TextManager.GetText(EnumUtil.GetStringValue((SkillId)_skillId));
		string description = string.Format(TextManager.GetText("SkillUseCountAch_D"), skillName, _checkCount);
		return description;
	}


	/* protected - 함수 */


	/* private - 함수 */


	/* 코루틴 */


	/* 유니티 에디터 전용 */


	/* delegate 함수 */




	/* class */
	public AchievementStateType CheckAchievement(ActiveSkillId skillId)
	{
		int currentCount = 0;
		if (_skillId == skillId)
		{
			switch (skillId)
			{
				case ActiveSkillId.A061_HealWind:
					currentCount = GameManager.instance.commonSaveData._healWindCount;
					break;

				case ActiveSkillId.A065_GodBlessing:
					currentCount = 1;
					break;

				case ActiveSkillId.A123_InvisibleSword:
					currentCount = GameManager.instance.commonSaveData._invisibleSwordCount;
					break;
			}
		}
		
		return CheckCount(currentCount);
	}
	/* public - 함수 */


    /* protected - 함수 */


    /* private - 함수 */



    /* 코루틴 */


    /* delegate 함수 */

}
