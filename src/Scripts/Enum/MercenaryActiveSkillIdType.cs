/*
 * Numbers the mercenaries' active skills and, through the System.ComponentModel Description
 * attribute, pairs each with a prefab path under Prefab/Skill/Mercenary grouped by class folder.
 * Each class owns a block starting at a multiple of twenty: 0, 20, 40, 60, 80, 100 and 120. Only
 * the first member of a block sets its value; the rest count up by one, so the number in each
 * A-prefix matches the value, for example A043_FlameArrow is 40 plus 3. None is -1 and A000_Vulcan
 * is 0, so a field left at its default holds A000_Vulcan, not None.
 */
using System.ComponentModel;

public enum MercenaryActiveSkillId
{
    None = -1,

    //전사 스킬
    [Description("Prefab/Skill/Mercenary/Swordman/Vulcan")]
    A000_Vulcan = 0,                                                        //벌컨

    /// <summary>
    /// A001_FalconsClaw has no explicit value and takes 1 from A000; adding a member before it
    /// would push every later Swordman value up by one and break the prefix match.
    /// </summary>
    [Description("Prefab/Skill/Mercenary/Swordman/FalconsClaw")]
    A001_FalconsClaw,                                                       //매서운 발톱

    [Description("Prefab/Skill/Mercenary/Swordman/SpiritSword")]
    A002_SpiritSword,                                                       //정령검

    [Description("Prefab/Skill/Mercenary/Swordman/Earthquake")]
    A003_Earthquake,                                                        //어스퀘이크

    [Description("Prefab/Skill/Mercenary/Swordman/HeroicDetermination")]
    A004_HeroicDetermination,                                               //영웅의 근성
    
    [Description("Prefab/Skill/Mercenary/Swordman/GodOfDestruction")]
    A005_GodOfDestruction,                                                  //파괴의 신

    //기사 스킬
    [Description("Prefab/Skill/Mercenary/Night/ThunderShield")]
    A020_ThunderShield = 20,                                                //천둥의 방패

    /// <summary>
    /// Knight skills live under the Night folder in their paths; A021 is 21 because
    /// A020_ThunderShield pins the block at 20.
    /// </summary>
    [Description("Prefab/Skill/Mercenary/Night/InvincibleDefense")]
    A021_InvincibleDefense,                                                 //무적의 방어

    [Description("Prefab/Skill/Mercenary/Night/ScreamOfGround")]
    A022_ScreamOfGround,                                                    //대지의 함성

    [Description("Prefab/Skill/Mercenary/Night/CombatReadiness")]
    A023_CombatReadiness,                                                   //대기의 전투력

    [Description("Prefab/Skill/Mercenary/Night/BattleFormation")]
    A024_BattleFormation,                                                   //전열의 전투력

    [Description("Prefab/Skill/Mercenary/Night/GodOfDefense")]
    A025_GodOfDefense,                                                      //방어의 수호신


    //궁수 스킬
    [Description("Prefab/Skill/Mercenary/Archer/ConcentratedMind")]
    A040_ConcentratedMind = 40,                                             //정신 집중

    [Description("Prefab/Skill/Mercenary/Archer/IdentifiedWeakness")]
    A041_IndentifiedWeakness,                                               //불판의 약점

    [Description("Prefab/Skill/Mercenary/Archer/CobraVenom")]
    A042_CobraVenom,                                                        //코브라 파이어

    [Description("Prefab/Skill/Mercenary/Archer/FlameArrow")]
    A043_FlameArrow,                                                        //플레임 애로우

    [Description("Prefab/Skill/Mercenary/Archer/FireShock")]
    A044_FireShock,                                                         //파이어 쇼크

    /// <summary>
    /// A045_RuinArrow reaches 45, leaving 46 to 59 free before the Mage block pinned at 60.
    /// </summary>
    [Description("Prefab/Skill/Mercenary/Archer/RuinArrow")]
    A045_RuinArrow,                                                         //파멸의 화살


    //마법사 스킬
    [Description("Prefab/Skill/Mercenary/Mage/SpiritOfHealing")]
    A060_SpiritOfHealing = 60,                                              //치유의 정령

    [Description("Prefab/Skill/Mercenary/Mage/HealWind")]
    A061_HealWind,                                                          //힐러윈드

    [Description("Prefab/Skill/Mercenary/Mage/LimboTime")]
    A062_LimboTime,                                                         //림보의 시간

    [Description("Prefab/Skill/Mercenary/Mage/HolyShield")]
    A063_HolyShield,                                                        //홀리 쉴드

    [Description("Prefab/Skill/Mercenary/Mage/HolyLight")]
    A064_HolyLight,                                                         //홀리 라이트

    [Description("Prefab/Skill/Mercenary/Mage/GodBlessing")]
    A065_GodBlessing,                                                       //신의 축복

    /// <summary>
    /// A066_AreaZero is the seventh Mage skill and reaches 66, making Mage the only block with
    /// seven entries; it still stays below the Wizard start at 80.
    /// </summary>
    [Description("Prefab/Skill/Mercenary/Mage/AreaZero")]
    A066_AreaZero,                                                          //지옥

    //위자드 스킬
    [Description("Prefab/Skill/Mercenary/Wizard/SefirahOfSoul")]
    A080_SefirahOfSoul = 80,                                                //영혼의 세피라

    /// <summary>
    /// Wizard values 81 to 85 follow A080, which is pinned explicitly; without that explicit 80,
    /// A080 would continue from A066 as 67 and shift the whole Wizard block.
    /// </summary>
    [Description("Prefab/Skill/Mercenary/Wizard/BladeStorm")]
    A081_BladeStorm,                                                        //블레이드 스톰

    [Description("Prefab/Skill/Mercenary/Wizard/HeavensWrath")]
    A082_HeavensWrath,                                                      //천벌(진노)

    [Description("Prefab/Skill/Mercenary/Wizard/Phoenix")]
    A083_Phoenix,                                                           //불사조

    [Description("Prefab/Skill/Mercenary/Wizard/HellFlame")]
    A084_HellFlame,                                                         //불의 지옥

    [Description("Prefab/Skill/Mercenary/Wizard/DarkContract")]
    A085_DarkContract,                                                      //어둠의 계약


    //광전사
    [Description("Prefab/Skill/Mercenary/Berserker/Berserking")]
    A100_Berserking = 100,                                                          //광폭화

    /// <summary>
    /// A101_DragonDance is 101: the Berserker block is pinned at 100 and counts up from there.
    /// </summary>
    [Description("Prefab/Skill/Mercenary/Berserker/DragonDance")]
    A101_DragonDance,                                                               //용의 춤

    [Description("Prefab/Skill/Mercenary/Berserker/SpreadFear")]
    A102_SpreadFear,                                                                //공포 확산

    [Description("Prefab/Skill/Mercenary/Berserker/BloodyMadness")]
    A103_BloodyMadness,                                                             //피의 광란

    [Description("Prefab/Skill/Mercenary/Berserker/MadSlayer")]
    A104_MadSlayer,                                                                 //광전사

    [Description("Prefab/Skill/Mercenary/Berserker/NightOfFrenzy")]
    A105_NightOfFrenzy,                                                             //광란의 밤


    //암살자
    [Description("Prefab/Skill/Mercenary/Assassin/MidnightRaid")]
    A120_MidnightRaid = 120,                                                          //한밤의 급습

    /// <summary>
    /// Assassin values follow the explicit 120, so A121_AuraOfDeath is 121 through A125_GodOfDeath
    /// at 125.
    /// </summary>
    [Description("Prefab/Skill/Mercenary/Assassin/AuraOfDeath")]
    A121_AuraOfDeath,                                                               //죽음의 오라

    [Description("Prefab/Skill/Mercenary/Assassin/DeathThroes")]
    A122_DeathThroes,                                                                //발악

    [Description("Prefab/Skill/Mercenary/Assassin/InvisibleSword")]
    A123_InvisibleSword,                                                             //보이지 않는 검

    [Description("Prefab/Skill/Mercenary/Assassin/Depredation")]
    A124_Depredation,                                                               //약탈

    /// <summary>
    /// A125_GodOfDeath is the highest value, 125; a new class block following the same twenty-step
    /// spacing would start at 140.
    /// </summary>
    [Description("Prefab/Skill/Mercenary/Assassin/GodOfDeath")]
    A125_GodOfDeath,                                                               //죽음의 신
}
