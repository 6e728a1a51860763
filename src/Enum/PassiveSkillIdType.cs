public enum PassiveSkillId
{
    /// <summary>
    /// Minus one marks no skill. An enum's default value is 0, which matches no member, so an unset
    /// field is not None.
    /// </summary>
    None = -1,

    //기본 스탯 강화 스킬 //DlevelData SkillId =500+ 기능 작업해두었음
    P000_GnomishProtection = 500,                                             //난쟁이의 보호
    /// <summary>
    /// Stat skill values are 500 plus the P number, e.g. P012 is 512.
    /// </summary>
    P001_AuraOfHero = 501,                                                    //영웅의 오라
    P002_LightOfCourage = 502,                                                //용기의 빛
    P003_AresProtection = 503,                                                //아레스의 보호
    P004_SpeedAttack = 504,                                                   //속전속결
    P005_OutlawAttack = 505,                                                  //무법자의 습격
    P006_FindWeakness = 506,                                                  //약점 찾기
    P007_ThrustHome = 507,                                                    //일격필살
    P008_WhispersOfHealing = 508,                                             //치유의 속삭임
    P009_IronBody = 509,                                                      //강철의 몸
    P010_ImmortalTroop = 510,                                                 //불굴의 부대
    P011_DelightOfPain = 511,                                                 //고통의 희열
    P012_SkillTraining = 512,                                                 //스킬 숙련
    P013_PreciseSkill = 513,                                                  //정교한 스킬
    P014_ExcellentSkill = 514,                                                //뛰어난 스킬
    P015_SkillMaster = 515,                                                   //스킬 달인
    
    ///////////////////몬스터//////////////////////

    P_OrcArcherSlowAttaking = 3000,                                           //고블린 궁수  원위치로 못돌아 가게 하는 스킬
    /// <summary>
    /// Monster skills start at 3000, apart from the stat range. Values are explicit, so member
    /// order does not change them.
    /// </summary>
    P_TrollArcherSlowAttaking = 3100,                                         //슬로우 어택킹
}
