public enum PassiveAbilityType
{
    DefaultStatus = 0,                                                                                   //기본 Default 체력 이속 방어력
    Status,
    AttackStatusEffect,                                                                                 //체력 공격력 방어력 이속 회피 관통
    Poison,                                                                                              //독
    Stun,                                                                                                //스턴        
    DrainBlood,                                                                                          //흡혈
    Piercing,                                                                                            //관통력(발동확률)
    HitStatusEffect,                                                                                     //체력 공격력 방어력 이속 회피 관통,버프 디버프 
    AntiStun,                                                                                            //스턴 면역
    Regeneration,                                                                                        //체력 재생
    SkillPower,                                                                                          //스킬공격력
    SkillCoolTime,                                                                                       //스킬시간 재생
    NewSkill,                                                                                            //새로운 스킬                            
    Exp,                                                                                                 //EXP상승
    ClearGold,                                                                                           //클리어 완료시 골드 획득
}

public enum PassiveConditionType
{

    Status,
    Critical,                                                                                           //치명
    NoCritical,                                                                                         //치명 x

}
