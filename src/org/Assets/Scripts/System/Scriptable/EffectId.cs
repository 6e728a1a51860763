/*
 * Gives each visual effect an integer id and attaches a path under Prefab/Effects to the member as
 * a System.ComponentModel Description attribute, which reflection can read back from the enum
 * field. Values are implicit: None is -1, ArrowHit1 follows at 0 and each later member adds one,
 * so Max ends at 155, the count of members from ArrowHit1 through LightEffect. Members are grouped
 * as basic attacks, a first Monster block, mercenary skills in the Player region, a second Monster
 * block, then emoticons and a light effect. Regions do not restart the numbering. None and Max
 * carry no path.
 */
using System.ComponentModel;
using UnityEngine;

/// <summary>
/// Unity serializes enum fields by integer value, so inserting, removing or reordering any member
/// shifts every later value and silently changes which effect a stored id names. New members added
/// just before Max move only Max. Renaming a member keeps its value but changes what ToString and
/// Enum.Parse give for it.
/// </summary>
public enum EffectId
{
    /// <summary>
    /// The explicit -1 keeps None outside the range 0 to Max-1 that the described members occupy.
    /// None has no Description, so reading its attribute through reflection returns nothing.
    /// </summary>
    None = -1,

    /// <summary>
    /// Implicit numbering after None = -1 makes ArrowHit1 the value 0. Paths here are relative and
    /// carry no file extension, and several members share a folder but differ by file name.
    /// </summary>
    [Description("Prefab/Effects/DefaultAttack/Arrow/Hit/ArrowHitEffect")]
    ArrowHit1,
    /// <summary>
    /// ArrowCriHit is 1 and uses its own ArrowCriHitEffect file in the same Arrow/Hit folder as the
    /// normal arrow hits.
    /// </summary>
    [Description("Prefab/Effects/DefaultAttack/Arrow/Hit/ArrowCriHitEffect")]
    ArrowCriHit,
    /// <summary>
    /// ArrowHit3 is 2 and carries exactly the same path as ArrowHit1, so both ids name one prefab
    /// and a lookup from path back to member cannot tell them apart. No ArrowHit2 member exists, so
    /// the digit in the name does not match the value.
    /// </summary>
    [Description("Prefab/Effects/DefaultAttack/Arrow/Hit/ArrowHitEffect")]
    ArrowHit3,

    /// <summary>
    /// SwordHit1, SwordHit2 and SwordHit3 take values 3, 4 and 5. Unlike the arrow hits, each one
    /// sits in its own Hit1, Hit2 or Hit3 folder with a distinct file.
    /// </summary>
    [Description("Prefab/Effects/DefaultAttack/Sword/Hit1/SwordHit1Effect")]
    SwordHit1,
    [Description("Prefab/Effects/DefaultAttack/Sword/Hit2/SwordHit2Effect")]
    SwordHit2,
    [Description("Prefab/Effects/DefaultAttack/Sword/Hit3/SwordHit3Effect")]
    SwordHit3,
    /// <summary>
    /// SwordCriHit is 6 and is kept under a separate CriHit folder rather than beside the numbered
    /// sword hits.
    /// </summary>
    [Description("Prefab/Effects/DefaultAttack/Sword/CriHit/SwordCriHitEffect")]
    SwordCriHit,
    /// <summary>
    /// MagicBall1Hit1 is 7. Its file sits directly in the MagicBall1 folder with no Hit subfolder,
    /// so these paths do not follow the Arrow or Sword layout.
    /// </summary>
    [Description("Prefab/Effects/DefaultAttack/MagicBall1/MagicBall1Hit1Effect")]
    MagicBall1Hit1,
    /// <summary>
    /// MagicBall2Hit1 is 8. The healing pair after it takes 9 and 10, and the first Monster block
    /// then runs from OrcHeroAttack at 11 to InannaDying at 28.
    /// </summary>
    [Description("Prefab/Effects/DefaultAttack/MagicBall2/MagicBall2Hit1Effect")]
    MagicBall2Hit1,

    /// <summary>
    /// HealingHit1
    /// </summary>
    [Description("Prefab/Effects/DefaultAttack/Healing/Hit/HealingHit1Effect")]
    HealingHit1,
    /// <summary>
    ///  HealingRun1
    /// </summary>
    [Description("Prefab/Effects/DefaultAttack/Healing/Run/HealingRun1Effect")]
    HealingRun1,

    #region Monster
    /// <summary>
    /// OrcHeroAttackEffect
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/OrcHero/OrcHeroAttackEffect")]
    OrcHeroAttack,
    /// <summary>
    /// OrcHeroCriticalHitEffect
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/OrcHero/OrcHeroCriticalHitEffect")]
    OrcHeroCriticalHit,
    /// <summary>
    /// BombGoblinAttackEffect
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/BombGoblin/BombGoblinAttackEffect")]
    BombGoblinAttack,
    /// <summary>
    /// PoisonBallBackgroundEffect
    /// </summary>
    [Description("Prefab/Effects/DefaultAttack/PoisonBall/PoisonBallBackgroundEffect")]
    PoisonBallBackground,
    /// <summary>
    /// PoisonBallHitEffect
    /// </summary>
    [Description("Prefab/Effects/DefaultAttack/PoisonBall/PoisonBallHitEffect")]
    PoisonBallHit,
    /// <summary>
    /// TrollHero Attack
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/TrollHero/AttackEffect")]
    TrollHeroAttack,
    /// <summary>
    /// TrollHero CriAttack1
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/TrollHero/CriAttack1Effect")]
    TrollHeroCriAttack1,
    /// <summary>
    /// TrollHero CriAttack2
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/TrollHero/CriAttack2Effect")]
    TrollHeroCriAttack2,
    /// <summary>
    /// TrollHero CriAttack3
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/TrollHero/CriAttack3Effect")]
    TrollHeroCriAttack3,
    /// <summary>
    /// StoneGolem AttackRun
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/StoneGolem/AttackRunEffect")]
    StoneGolemAttackRun,
    /// <summary>
    /// StoneGolem AttackHit
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/StoneGolem/AttackHitEffect")]
    StoneGolemAttackHit,
    /// <summary>
    /// Oculus AttackRun
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/Oculus/AttackRunEffect")]
    OculusAttackRun,
    /// <summary>
    /// Oculus AttackHit
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/Oculus/AttackHitEffect")]
    OculusAttackHit,
    /// <summary>
    /// StoneGolem Appear
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/StoneGolem/AppearEffect")]
    StoneGolemAppear,
    /// <summary>
    /// StoneGolem Dying
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/StoneGolem/DyingEffect")]
    StoneGolemDying,
    /// <summary>
    /// Oculus Dying
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/Oculus/DyingEffect")]
    OculusDying,
    /// <summary>
    /// Inanna Attack00Hit
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/Inanna/Attack00HitEffect")]
    InannaAttack00Hit,
    /// <summary>
    /// Inanna DyingEffect
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/Inanna/DyingEffect")]
    InannaDying,
    #endregion
    #region Player
    /// <summary>
    /// The Player region continues straight after InannaDying at 28. It holds 77 members, from
    /// VulcanRun at 29 through GodOfDeathHit at 105, with paths under Skill/Mercenary grouped by
    /// class folder: Swordman, Knight, Archer, Wizard, Mage, Berserker and Assassin.
    /// </summary>
    [Description("Prefab/Effects/Skill/Mercenary/Swordman/Vulcan/VulcanRunEffect")] VulcanRun,
    /// <summary>
    /// VulcanRun, VulcanBuff and VulcanHit take 29, 30 and 31 and share one Vulcan folder. Later
    /// skills repeat this layout, with their Run, Buff or Hit files side by side.
    /// </summary>
    [Description("Prefab/Effects/Skill/Mercenary/Swordman/Vulcan/VulcanBuffEffect")] VulcanBuff,
    [Description("Prefab/Effects/Skill/Mercenary/Swordman/Vulcan/VulcanHitEffect")] VulcanHit,
    /// <summary>
    /// FalconsClaw (32), SpiritSword (33) and Earthquake (34) name only the skill, while their
    /// files end in RunEffect, so a path cannot be rebuilt from the member name alone.
    /// </summary>
    [Description("Prefab/Effects/Skill/Mercenary/Swordman/FalconsClaw/FalconsClawRunEffect")] FalconsClaw,
    [Description("Prefab/Effects/Skill/Mercenary/Swordman/SpiritSword/SpiritSwordRunEffect")] SpiritSword,
    [Description("Prefab/Effects/Skill/Mercenary/Swordman/Earthquake/EarthquakeRunEffect")] Earthquake,
    /// <summary>
    /// HeroicDetermination has no run member, only three hit files numbered Hit1 to Hit3, which
    /// take 35, 36 and 37.
    /// </summary>
    [Description("Prefab/Effects/Skill/Mercenary/Swordman/HeroicDetermination/HeroicDeterminationHit1Effect")] HeroicDeterminationHit1,
    [Description("Prefab/Effects/Skill/Mercenary/Swordman/HeroicDetermination/HeroicDeterminationHit2Effect")] HeroicDeterminationHit2,
    [Description("Prefab/Effects/Skill/Mercenary/Swordman/HeroicDetermination/HeroicDeterminationHit3Effect")] HeroicDeterminationHit3,
    /// <summary>
    /// GodOfDestruction, at 38, is the last Swordman member, and its file also ends in RunEffect.
    /// </summary>
    [Description("Prefab/Effects/Skill/Mercenary/Swordman/GodOfDestruction/GodOfDestructionRunEffect")] GodOfDestruction,
    /// <summary>
    /// Knight members take 39 through 46. ThunderShield, ScreamOfGround, InvincibleDefense and
    /// CombatReadiness point at files with no Run or Buff part, while BattleFormation and
    /// GodOfDefense each split into a Run and a Buff file.
    /// </summary>
    [Description("Prefab/Effects/Skill/Mercenary/Knight/ThunderShield/ThunderShieldEffect")] ThunderShield,
    [Description("Prefab/Effects/Skill/Mercenary/Knight/ScreamOfGround/ScreamOfGroundEffect")] ScreamOfGround,
    [Description("Prefab/Effects/Skill/Mercenary/Knight/InvincibleDefense/InvincibleDefenseEffect")] InvincibleDefense,
    [Description("Prefab/Effects/Skill/Mercenary/Knight/CombatReadiness/CombatReadinessEffect")] CombatReadiness,
    [Description("Prefab/Effects/Skill/Mercenary/Knight/BattleFormation/BattleFormationRunEffect")] BattleFormationRun,
    [Description("Prefab/Effects/Skill/Mercenary/Knight/BattleFormation/BattleFormationBuffEffect")] BattleFormationBuff,
    [Description("Prefab/Effects/Skill/Mercenary/Knight/GodOfDefense/GodOfDefenseRunEffect")] GodOfDefenseRun,
    [Description("Prefab/Effects/Skill/Mercenary/Knight/GodOfDefense/GodOfDefenseBuffEffect")] GodOfDefenseBuff,
    /// <summary>
    /// Archer members take 47 through 61, mostly as a Run and Hit pair per skill folder.
    /// </summary>
    [Description("Prefab/Effects/Skill/Mercenary/Archer/ConcentratedMind/ConcentratedMindRunEffect")] ConcentratedMindRun,
    [Description("Prefab/Effects/Skill/Mercenary/Archer/ConcentratedMind/ConcentratedMindHitEffect")] ConcentratedMindHit,
    [Description("Prefab/Effects/Skill/Mercenary/Archer/IdentifiedWeakness/IdentifiedWeaknessRunEffect")] IdentifiedWeaknessRun,
    [Description("Prefab/Effects/Skill/Mercenary/Archer/IdentifiedWeakness/IdentifiedWeaknessHitEffect")] IdentifiedWeaknessHit,
    [Description("Prefab/Effects/Skill/Mercenary/Archer/CobraVenom/CobraVenomRunEffect")] CobraVenomRun,
    [Description("Prefab/Effects/Skill/Mercenary/Archer/CobraVenom/CobraVenomHitEffect")] CobraVenomHit,
    /// <summary>
    /// FlameArrow needs two run ids, FlameArrowRun1 at 53 and FlameArrowRun2 at 54, plus one hit at
    /// 55, all kept in one folder.
    /// </summary>
    [Description("Prefab/Effects/Skill/Mercenary/Archer/FlameArrow/FlameArrowRun1Effect")] FlameArrowRun1,
    [Description("Prefab/Effects/Skill/Mercenary/Archer/FlameArrow/FlameArrowRun2Effect")] FlameArrowRun2,
    [Description("Prefab/Effects/Skill/Mercenary/Archer/FlameArrow/FlameArrowHitEffect")] FlameArrowHit,
    [Description("Prefab/Effects/Skill/Mercenary/Archer/FireShock/FireShockRunEffect")] FireShockRun,
    [Description("Prefab/Effects/Skill/Mercenary/Archer/FireShock/FireShockHitEffect")] FireShockHit,
    /// <summary>
    /// RuinArrow pairs one run at 58 with three hit files at 59, 60 and 61.
    /// </summary>
    [Description("Prefab/Effects/Skill/Mercenary/Archer/RuinArrow/RuinArrowRunEffect")] RuinArrowRun,
    [Description("Prefab/Effects/Skill/Mercenary/Archer/RuinArrow/RuinArrowHit1Effect")] RuinArrowHit1,
    [Description("Prefab/Effects/Skill/Mercenary/Archer/RuinArrow/RuinArrowHit2Effect")] RuinArrowHit2,
    [Description("Prefab/Effects/Skill/Mercenary/Archer/RuinArrow/RuinArrowHit3Effect")] RuinArrowHit3,
    /// <summary>
    /// Wizard members take 62 through 69. BladeStorm, HeavenWrath and HellFlame point at single
    /// files named after the skill plus Effect, and Phoenix has two run files.
    /// </summary>
    [Description("Prefab/Effects/Skill/Mercenary/Wizard/SefirahOfSoul/SefirahOfSoulRunEffect")] SefirahOfSoulRun,
    [Description("Prefab/Effects/Skill/Mercenary/Wizard/SefirahOfSoul/SefirahOfSoulBuffEffect")] SefirahOfSoulBuff,
    [Description("Prefab/Effects/Skill/Mercenary/Wizard/BladeStorm/BladeStormEffect")] BladeStorm,
    [Description("Prefab/Effects/Skill/Mercenary/Wizard/HeavenWrath/HeavenWrathEffect")] HeavenWrath,
    [Description("Prefab/Effects/Skill/Mercenary/Wizard/Phoenix/PhoenixRun1Effect")] PhoenixRun1,
    [Description("Prefab/Effects/Skill/Mercenary/Wizard/Phoenix/PhoenixRun2Effect")] PhoenixRun2,
    [Description("Prefab/Effects/Skill/Mercenary/Wizard/HellFlame/HellFlameEffect")] HellFlame,
    [Description("Prefab/Effects/Skill/Mercenary/Wizard/DarkContract/DarkContractRunEffect")] DarkContractRun,
    /// <summary>
    /// Mage members take 70 through 82. MageHealingHit is the only path in this group placed
    /// directly in the Mage folder instead of a per-skill subfolder.
    /// </summary>
    [Description("Prefab/Effects/Skill/Mercenary/Mage/MageHealingHitEffect")] MageHealingHit,
    [Description("Prefab/Effects/Skill/Mercenary/Mage/SpiritOfHealing/SpiritOfHealingEffect")] SpiritOfHealing,
    [Description("Prefab/Effects/Skill/Mercenary/Mage/HealWind/HealWindEffect")] HealWind,
    [Description("Prefab/Effects/Skill/Mercenary/Mage/LimboTime/LimboTimeRunEffect")] LimboTimeRun,
    [Description("Prefab/Effects/Skill/Mercenary/Mage/HolyShield/HolyShieldRunEffect")] HolyShieldRun,
    [Description("Prefab/Effects/Skill/Mercenary/Mage/HolyShield/HolyShieldBuffEffect")] HolyShieldBuff,
    /// <summary>
    /// HolyLight keeps three files in one folder, two run variants and a hit, as 76, 77 and 78.
    /// </summary>
    [Description("Prefab/Effects/Skill/Mercenary/Mage/HolyLight/HolyLightRunEffect")] HolyLightRun,
    [Description("Prefab/Effects/Skill/Mercenary/Mage/HolyLight/HolyLightAngelaRunEffect")] HolyLightAngelaRun,
    [Description("Prefab/Effects/Skill/Mercenary/Mage/HolyLight/HolyLightHitEffect")] HolyLightHit,
    [Description("Prefab/Effects/Skill/Mercenary/Mage/GodBlessing/GodBlessingRunEffect")] GodBlessingRun,
    [Description("Prefab/Effects/Skill/Mercenary/Mage/GodBlessing/GodBlessingHitEffect")] GodBlessingHit,
    [Description("Prefab/Effects/Skill/Mercenary/Mage/AreaZero/AreaZeroRunEffect")] AreaZeroRun,
    [Description("Prefab/Effects/Skill/Mercenary/Mage/AreaZero/AreaZeroHitEffect")] AreaZeroHit,
    /// <summary>
    /// Berserker members take 83 through 94. BerserkerBuff departs from the folder pattern, with a
    /// Buff folder and a file name that has no Effect suffix, so its path cannot be derived from
    /// the naming used elsewhere.
    /// </summary>
    [Description("Prefab/Effects/Skill/Mercenary/Berserker/Buff/BerserkerBuff")] BerserkerBuff,
    [Description("Prefab/Effects/Skill/Mercenary/Berserker/Berserking/BerserkingRunEffect")] BerserkingRun,
    /// <summary>
    /// DragonDance, BloodyMadness and MadSlayer each have a second run file in the same folder, so
    /// each variant gets its own id next to the base run, for example 85 and 86 for DragonDance.
    /// </summary>
    [Description("Prefab/Effects/Skill/Mercenary/Berserker/DragonDance/DragonDanceRunEffect")] DragonDanceRun,
    [Description("Prefab/Effects/Skill/Mercenary/Berserker/DragonDance/DragonDanceArianaRunEffect")] DragonDanceArianaRun,
    [Description("Prefab/Effects/Skill/Mercenary/Berserker/SpreadFear/SpreadFearRunEffect")] SpreadFearRun,
    [Description("Prefab/Effects/Skill/Mercenary/Berserker/BloodyMadness/BloodyMadnessRunEffect")] BloodyMadnessRun,
    [Description("Prefab/Effects/Skill/Mercenary/Berserker/BloodyMadness/BloodyMadnessArianaRunEffect")] BloodyMadnessArianaRun,
    /// <summary>
    /// MadSlayer has a run, a variant run and a buff, at 90, 91 and 92.
    /// </summary>
    [Description("Prefab/Effects/Skill/Mercenary/Berserker/MadSlayer/MadSlayerRunEffect")] MadSlayerRun,
    [Description("Prefab/Effects/Skill/Mercenary/Berserker/MadSlayer/MadSlayerArianaRunEffect")] MadSlayerArianaRun,
    [Description("Prefab/Effects/Skill/Mercenary/Berserker/MadSlayer/MadSlayerBuffEffect")] MadSlayerBuff,
    [Description("Prefab/Effects/Skill/Mercenary/Berserker/NightOfFrenzy/NightOfFrenzyRunEffect")] NightOfFrenzyRun,
    [Description("Prefab/Effects/Skill/Mercenary/Berserker/NightOfFrenzy/NightOfFrenzyHitEffect")] NightOfFrenzyHit,
    /// <summary>
    /// Assassin members take 95 through 105.
    /// </summary>
    [Description("Prefab/Effects/Skill/Mercenary/Assassin/MidnightRaid/MidnightRaidRunEffect")] MidnightRaidRun,
    [Description("Prefab/Effects/Skill/Mercenary/Assassin/AuraOfDeath/AuraOfDeathRunEffect")] AuraOfDeathRun,
    [Description("Prefab/Effects/Skill/Mercenary/Assassin/AuraOfDeath/AuraOfDeathBuffEffect")] AuraOfDeathBuff,
    [Description("Prefab/Effects/Skill/Mercenary/Assassin/DeathThroes/DeathThroesRunEffect")] DeathThroesRun,
    [Description("Prefab/Effects/Skill/Mercenary/Assassin/DeathThroes/DeathThroesHitEffect")] DeathThroesHit,
    [Description("Prefab/Effects/Skill/Mercenary/Assassin/InvisibleSword/InvisibleSwordRunEffect")] InvisibleSwordRun,
    /// <summary>
    /// Depredation uses two run files and one hit, at 101, 102 and 103.
    /// </summary>
    [Description("Prefab/Effects/Skill/Mercenary/Assassin/Depredation/DepredationRun1Effect")] DepredationRun1,
    [Description("Prefab/Effects/Skill/Mercenary/Assassin/Depredation/DepredationRun2Effect")] DepredationRun2,
    [Description("Prefab/Effects/Skill/Mercenary/Assassin/Depredation/DepredationHitEffect")] DepredationHit,
    [Description("Prefab/Effects/Skill/Mercenary/Assassin/GodOfDeath/GodOfDeathRunEffect")] GodOfDeathRun,
    /// <summary>
    /// GodOfDeathHit at 105 closes the Player region. The second Monster block resumes at 106 with
    /// OrcHeroBuff and ends at 151 with SkeletonWizardSummonRunEffect, so a range check for monster
    /// effects must cover both 11 to 28 and 106 to 151.
    /// </summary>
    [Description("Prefab/Effects/Skill/Mercenary/Assassin/GodOfDeath/GodOfDeathHitEffect")] GodOfDeathHit,
    #endregion Player
    #region Monster
    /// <summary>
    /// OrcHeroBuffEffect
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/OrcHero/OrcHeroBuffEffect")]
    OrcHeroBuff,
    /// <summary>
    /// OrcHeroJumpDustEffect
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/OrcHero/OrcHeroJumpDustEffect")]
    OrcHeroJumpDust,
    /// <summary>
    /// BombExplosion
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/BombGoblin/BombExplosionEffect")]
    BombExplosion,
    /// <summary>
    ///  BombStunExplosionEffect
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/BombGoblin/BombStunExplosionEffect")]
    BombStunExplosion,
    /// <summary>
    /// BombDownEffect
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/BombGoblin/BombDownEffect")]
    BombDown,
    /// <summary>
    /// OrcHeroWizardExplosionRunEffect
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/OrcHeroWizard/ExplosionRunEffect")]
    OrcHeroWizardExplosionRun,
    /// <summary>
    /// OrcHeroWizardExplosionBoom
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/OrcHeroWizard/ExplosionBoomEffect")]
    OrcHeroWizardExplosionBoom,
    /// <summary>
    /// OrcHeroWizardKnockBackRun
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/OrcHeroWizard/KnockBackRunEffect")]
    OrcHeroWizardKnockBackRun,
    /// <summary>
    /// OrcHeroWizardRoundStunRun
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/OrcHeroWizard/RoundStunRunEffect")]
    OrcHeroWizardRoundStunRun,
    /// <summary>
    /// OrcHeroWizardPoisonFieldRun1
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/OrcHeroWizard/PoisonFieldRun1Effect")]
    OrcHeroWizardPoisonFieldRun1,
    /// <summary>
    /// OrcHeroWizardPoisonFieldRun2
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/OrcHeroWizard/PoisonFieldRun2Effect")]
    OrcHeroWizardPoisonFieldRun2,
    /// <summary>
    /// TrollHeroThreeAttackRun
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/TrollHero/ThreeAttackRunEffect")]
    TrollHeroThreeAttackRun,
    /// <summary>
    /// TrollHeroPullAttackRun
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/TrollHero/PullAttackRunEffect")]
    TrollHeroPullAttackRun,
    /// <summary>
    /// TrollHeroSpinAttackRun
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/TrollHero/SpinAttackRunEffect")]
    TrollHeroSpinAttackRun,
    /// <summary>
    /// StoneGolemDust Effect
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/StoneGolem/DustEffect")]
    StoneGolemDust,
    /// <summary>
    /// StoneGolemStunAttack Effect
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/StoneGolem/StunAttackRunEffect")]
    StoneGolemStunAttackRun,
    /// <summary>
    /// StoneGolemLaser Effect
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/StoneGolem/LaserRunEffect")]
    StoneGolemLaserRun,
    /// <summary>
    /// StoneGolemLaserGround Effect
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/StoneGolem/LaserGroundEffect")]
    StoneGolemLaserGround,
    /// <summary>
    /// StoneGolemLaserHit Effect
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/StoneGolem/LaserHitEffect")]
    StoneGolemLaserHit,
    /// <summary>
    /// StoneGolemRoundShockRun Effect
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/StoneGolem/RoundShockRunEffect")]
    StoneGolemRoundShockRun,
    /// <summary>
    /// StoneGolemEarthquakePunch Effect
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/StoneGolem/EarthquakePunchEffect")]
    StoneGolemEarthquakePunch,
    /// <summary>
    /// StoneGolemEarthquakeRock Effect
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/StoneGolem/EarthquakeRockEffect")]
    StoneGolemEarthquakeRock,
    /// <summary>
    /// StoneGolemSpin Effect
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/StoneGolem/SpinRunEffect")]
    StoneGolemSpinRun,
    /// <summary>
    /// SkeletonHeroSwordSpin Effect
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/SkeletonHero/SwordSpinRunEffect")]
    SkeletonHeroSwordSpinRun,
    /// <summary>
    /// SkeletonHeroJumpRun1
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/SkeletonHero/JumpRun1Effect")]
    SkeletonHeroJumpRun1,
    /// <summary>
    /// SkeletonHeroJumpRun2
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/SkeletonHero/JumpRun2Effect")]
    SkeletonHeroJumpRun2,
    /// <summary>
    /// SkeletonHeroSwordArrowRun
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/SkeletonHero/SwordArrowRunEffect")]
    SkeletonHeroSwordArrowRun,
    /// <summary>
    /// OculusPullingRun
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/Oculus/PullingRunEffect")]
    OculusPullingRun,
    /// <summary>
    /// OculusRoundExplosionRunEffect
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/Oculus/RoundExplosionRunEffect")]
    OculusRoundExplosionRun,
    /// <summary>
    /// OculusLineExplosionRunEffect
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/Oculus/LineExplosionRunEffect")]
    OculusLinexplosionRun,
    /// <summary>
    /// OculusMagicBallRunEffect
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/Oculus/MagicBallRunEffect")]
    OculusMagicBallRun,
    /// <summary>
    /// OculusMeteorRunEffect
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/Oculus/MeteorRunEffect")]
    OculusMeteorRun,
    /// <summary>
    /// InannaSummonBombHitEffect
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/Inanna/SummonBombHitEffect")]
    InannaSummonBombHit,
    /// <summary>
    /// InannaSwordAttackRunEffect
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/Inanna/SwordAttackRunEffect")]
    InannaSwordAttackRun,
    /// <summary>
    /// InannaPushLineRunEffect
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/Inanna/PushLineRunEffect")]
    InannaPushLineRun,
    /// <summary>
    /// InannaDarkFieldRunEffect
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/Inanna/DarkFieldRunEffect")]
    InannaDarkFieldRun,
    /// <summary>
    /// InannaDarkShieldRunEffect
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/Inanna/DarkShieldRunEffect")]
    InannaDarkShieldRun,
    /// <summary>
    /// InannaDarkShieldBuffEffect
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/Inanna/DarkShieldBuffEffect")]
    InannaDarkShieldBuff,
    /// <summary>
    /// InannaTargetBoomStartEffect
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/Inanna/TargetBoomStartEffect")]
    InannaTargetBoomStart,
    /// <summary>
    /// InannaTargetBoomRunEffect
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/Inanna/TargetBoomRunEffect")]
    InannaTargetBoomRun,
    /// <summary>
    /// InannaPatternBoomRun
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/Inanna/PatternBoomRunEffect")]
    InannaPatternBoomRun,
    /// <summary>
    /// InannaAllStunStartEffect
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/Inanna/AllStunStartEffect")]
    InannaAllStunStart,
    /// <summary>
    /// InannaAllStunRunEffect
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/Inanna/AllStunRunEffect")]
    InannaAllStunRun,
    /// <summary>
    /// InannaOneKillRunEffect
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/Inanna/OneKillRunEffect")]
    InannaOneKillRun,
    /// <summary>
    /// BossBuffRunEffect
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/Common/BossBuffRunEffect")]
    BossBuffRunEffect,
    /// <summary>
    /// SkeletonWizardSummonRunEffect
    /// </summary>
    [Description("Prefab/Effects/Skill/Monster/Normal/Skeleton/SkeletonWizard/Summon/SkeletonWizardSummonRunEffect")]
    SkeletonWizardSummonRunEffect,
    #endregion Monster
    /// <summary>
    /// ExclamationMark is 152 here, while Emoticon.ExclamationMark is 0, so a cast between the two
    /// enums does not carry a name across. Both emoticon paths lack the Effect suffix that most
    /// others use.
    /// </summary>
    [Description("Prefab/Effects/Emoticon/ExclamationMark")]
    ExclamationMark,
    /// <summary>
    /// QuestionMark is 153 here but 1 in Emoticon, so converting between the two enums has to go by
    /// name or through an explicit mapping.
    /// </summary>
    [Description("Prefab/Effects/Emoticon/QuestionMark")]
    QuestionMark,
    /// <summary>
    /// LightEffect is 154, the last member with a path, and it is kept under a Common folder.
    /// </summary>
    [Description("Prefab/Effects/Common/LightEffect")]
    LightEffect,
    /// <summary>
    /// Max is 155 and has no Description. It equals the number of members from ArrowHit1 to
    /// LightEffect, counting ArrowHit1 and ArrowHit3 separately though they share a path, and it
    /// keeps that meaning only while new members are added before it.
    /// </summary>
    Max,
}
