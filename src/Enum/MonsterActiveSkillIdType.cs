/*
 * Gives every monster active skill a fixed integer and, through the Description attribute from
 * System.ComponentModel, a prefab path under Prefab/Skill/Monster, with Boss or Normal as the next
 * folder. Boss skills use one block of twenty numbers per boss starting at 1000, and each skill
 * counts up by one from its block start, so OrcHero holds 1000 to 1003 and BombGoblin 1020 to
 * 1026. Normal monster skills start at 2000, where each monster takes a step of ten and a family a
 * step of two hundred.
 */
using System.ComponentModel;

/// <summary>
/// Every member, None included, has an explicit value, so inserting or reordering entries never
/// shifts numbers already in use; a new skill must pick an unused number inside its boss or monster
/// block by hand.
/// </summary>
public enum MonsterActiveSkillId
{
    /// <summary>
    /// No member equals zero, so a field left at its default holds a value with no name here rather
    /// than None.
    /// </summary>
    None = -1,

#region Boss
    //고블린 킹
    [Description("Prefab/Skill/Monster/Boss/OrcHero/Buff")]
    OrcHeroBuff = 1000,

    /// <summary>
    /// OrcHeroJump is 1001, one past OrcHeroBuff; numbers 1004 to 1019 stay free before BombGoblin
    /// starts at 1020.
    /// </summary>
    [Description("Prefab/Skill/Monster/Boss/OrcHero/Jump")]
    OrcHeroJump = 1001,

    [Description("Prefab/Skill/Monster/Boss/OrcHero/Dash")]
    OrcHeroDash = 1002,

    /// <summary>
    /// Call skills recur in several boss blocks, but each sits under its own boss folder, so
    /// members with the same suffix still point at different paths.
    /// </summary>
    [Description("Prefab/Skill/Monster/Boss/OrcHero/Call")]
    OrcHeroCall = 1003,


    //폭탄대장
    [Description("Prefab/Skill/Monster/Boss/BombGoblin/StunBomb")]
    BombGoblinStunBomb = 1020,

    [Description("Prefab/Skill/Monster/Boss/BombGoblin/NormalBomb")]
    BombGoblinNormalBomb = 1021,

    [Description("Prefab/Skill/Monster/Boss/BombGoblin/RandomBomb")]
    BombGoblinRandomBomb = 1022,

    [Description("Prefab/Skill/Monster/Boss/BombGoblin/SelfBomb")]
    BombGoblinSelfBomb = 1023,

    [Description("Prefab/Skill/Monster/Boss/BombGoblin/RandomDelayBomb")]
    BombGoblinRandomDelayBomb = 1024,

    [Description("Prefab/Skill/Monster/Boss/BombGoblin/TwoBomb")]
    BombGoblinTwoBomb = 1025,

    [Description("Prefab/Skill/Monster/Boss/BombGoblin/Buff")]
    BombGoblinBuff = 1026,


    //마법 사냥꾼
    [Description("Prefab/Skill/Monster/Boss/OrcHeroWizard/PoisonBall")]
    OrcHeroWizardPoisonBall = 1040,

    [Description("Prefab/Skill/Monster/Boss/OrcHeroWizard/Explosion")]
    OrcHeroWizardExplosion = 1041,

    [Description("Prefab/Skill/Monster/Boss/OrcHeroWizard/Call")]
    OrcHeroWizardCall = 1042,

    [Description("Prefab/Skill/Monster/Boss/OrcHeroWizard/KnockBack")]
    OrcHeroWizardKnockBack = 1043,

    [Description("Prefab/Skill/Monster/Boss/OrcHeroWizard/RoundStun")]
    OrcHeroWizardRoundStun = 1044,

    [Description("Prefab/Skill/Monster/Boss/OrcHeroWizard/PoisonField")]
    OrcHeroWizardPoisonField = 1045,


    //트롤 대장
    [Description("Prefab/Skill/Monster/Boss/TrollHero/ThreeAttack")]
    TrollHeroThreeAttack = 1060,

    [Description("Prefab/Skill/Monster/Boss/TrollHero/PullAttack")]
    TrollHeroPullAttack = 1061,

    [Description("Prefab/Skill/Monster/Boss/TrollHero/SpinAttack")]
    TrollHeroSpinAttack = 1062,

    [Description("Prefab/Skill/Monster/Boss/TrollHero/Call")]
    TrollHeroCall = 1063,

    [Description("Prefab/Skill/Monster/Boss/TrollHero/Buff")]
    TrollHeroBuff = 1064,


    //바위 골램
    [Description("Prefab/Skill/Monster/Boss/StoneGolem/StunAttack")]
    StoneGolemStunAttack = 1080,

    [Description("Prefab/Skill/Monster/Boss/StoneGolem/Laser")]
    StoneGolemLaser = 1081,

    [Description("Prefab/Skill/Monster/Boss/StoneGolem/RoundShock")]
    StoneGolemRoundShock = 1082,

    [Description("Prefab/Skill/Monster/Boss/StoneGolem/Earthquake")]
    StoneGolemEarthquake = 1083,

    [Description("Prefab/Skill/Monster/Boss/StoneGolem/Spin")]
    StoneGolemSpin = 1084,

    [Description("Prefab/Skill/Monster/Boss/StoneGolem/Buff")]
    StoneGolemBuff = 1085,

    [Description("Prefab/Skill/Monster/Boss/StoneGolem/Jump")]
    StoneGolemJump = 1086,


    //해골 기사
    [Description("Prefab/Skill/Monster/Boss/SkeletonHero/SwordSpin")]
    SkeletonHeroSwordSpin = 1100,

    [Description("Prefab/Skill/Monster/Boss/SkeletonHero/Jump")]
    SkeletonHeroJump = 1101,

    [Description("Prefab/Skill/Monster/Boss/SkeletonHero/SwordArrow")]
    SkeletonHeroSwordArrow = 1102,

    [Description("Prefab/Skill/Monster/Boss/SkeletonHero/Illusion")]
    SkeletonHeroIllusion = 1103,

    [Description("Prefab/Skill/Monster/Boss/SkeletonHero/Call")]
    SkeletonHeroCall = 1104,

    [Description("Prefab/Skill/Monster/Boss/SkeletonHero/Buff")]
    SkeletonHeroBuff = 1105,


    //눈알
    [Description("Prefab/Skill/Monster/Boss/Oculus/Pulling")]
    OculusPulling = 1120,

    [Description("Prefab/Skill/Monster/Boss/Oculus/RoundExplosion1")]
    OculusRoundExplosion1 = 1121,

    [Description("Prefab/Skill/Monster/Boss/Oculus/RoundExplosion2")]
    OculusRoundExplosion2 = 1122,

    [Description("Prefab/Skill/Monster/Boss/Oculus/LineExplosion")]
    OculusLineExplosion = 1123,

    [Description("Prefab/Skill/Monster/Boss/Oculus/MagicBall")]
    OculusMagicBall = 1124,

    [Description("Prefab/Skill/Monster/Boss/Oculus/Meteor")]
    OculusMeteor = 1125,

    [Description("Prefab/Skill/Monster/Boss/Oculus/Call")]
    OculusCall = 1126,

    [Description("Prefab/Skill/Monster/Boss/Oculus/Buff")]
    OculusBuff = 1127,


    //이난나
    [Description("Prefab/Skill/Monster/Boss/Inanna/SummonBomb")]
    InannaSummonBomb = 1140,

    [Description("Prefab/Skill/Monster/Boss/Inanna/SwordAttack")]
    InannaSwordAttack = 1141,

    [Description("Prefab/Skill/Monster/Boss/Inanna/PushLine")]
    InannaPushLine = 1142,

    [Description("Prefab/Skill/Monster/Boss/Inanna/DarkField")]
    InannaDarkField = 1143,

    [Description("Prefab/Skill/Monster/Boss/Inanna/DarkShield")]
    InannaDarkShield = 1144,

    [Description("Prefab/Skill/Monster/Boss/Inanna/TargetBoom")]
    InannaTargetBoom = 1145,

    [Description("Prefab/Skill/Monster/Boss/Inanna/PatternBoom")]
    InannaPatternBoom = 1146,

    [Description("Prefab/Skill/Monster/Boss/Inanna/AllStun")]
    InannaAllStun = 1147,

    [Description("Prefab/Skill/Monster/Boss/Inanna/OneKill")]
    InannaOneKill = 1148,

    /// <summary>
    /// InannaSummon at 1149 closes the largest boss block, ten skills from 1140; further Inanna
    /// skills still fit in 1150 to 1159 under the twenty-per-boss spacing.
    /// </summary>
    [Description("Prefab/Skill/Monster/Boss/Inanna/Summon")]
    InannaSummon = 1149,
#endregion

//일반 몬스터
#region Normal Monster: Orc
    [Description("Prefab/Skill/Monster/Normal/Orc/OrcMage/Healing")]
    OrcMageHealing = 2000,

#endregion


#region Normal Monster: Skeleton
    //해골 기사
    [Description("Prefab/Skill/Monster/Normal/Skeleton/SkeletonKnight/ForcedTarget")]
    SkeletonKnightForedTarget = 2210,

    //해골 궁수
    [Description("Prefab/Skill/Monster/Normal/Skeleton/SkeletonArcher/PoisonArrow")]
    SkeletonArcherPoisonArrow = 2220,

    //해골 법사
    [Description("Prefab/Skill/Monster/Normal/Skeleton/SkeletonMage/Healing")]
    SkeletonMageHealing = 2230,

    //해골 마술사
    [Description("Prefab/Skill/Monster/Normal/Skeleton/SkeletonWizard/Teleport")]
    SkeletonWizardTeleport = 2240,

    /// <summary>
    /// SkeletonWizard's second skill takes 2241, one past 2240; the Skeleton family starts at 2200
    /// and gives each monster ten numbers: knight 2210, archer 2220, mage 2230, wizard 2240.
    /// </summary>
    [Description("Prefab/Skill/Monster/Normal/Skeleton/SkeletonWizard/Summon")]
    SkeletonWizardSummon = 2241,

#endregion


}
