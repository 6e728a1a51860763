using UnityEngine;

/// <summary>
/// Every callback except ChangeCondition passes the controller it concerns, so one listener can
/// serve several characters. ChangeCondition carries only the new condition.
/// </summary>
public interface IBehaviorModuleListener
{
	// Note: 일반 공격 종료
	void CompleteOneAttack( CharacterBehaviorController invokerController );

	// Note: 일반 공격 중간 (타격 시점)
	void OnOneAttaking( CharacterBehaviorController invokerController );
	
	// Note: Move 종료
	void CompleteMove( CharacterBehaviorController moverController );
	
	// Note: 공격을 맞으면 이벤트가 발생함 
	void CompleteHit( CharacterBehaviorController hittedController );
	
	// Note: Appear끝났다
	void CompleteAppear( CharacterBehaviorController selfController );		
	
	// Note: 스킬 호출이 끝나면 호출되는 이벤트
	void CompleteSkill( CharacterBehaviorController invokerController, SkillId skillId );
	
	// Note: 스킬 시전시 호출되는 이벤트
	void StartSkill( CharacterBehaviorController invokerController, SkillId skillId, int skillEntryNumber, bool isUnbeatable );
	
	void CancelBehavior( CharacterBehaviorController invokerController, ConditionType condition );
	
	// Note: 캐릭터의 상태가 전환됨 Idle -> Run 가 그 예
	void ChangeCondition( ConditionType condition );
}
