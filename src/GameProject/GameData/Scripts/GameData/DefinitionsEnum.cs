/*
 * Declares the game's shared enumerations: active skill ids, character and class kinds, ad and
 * shop settings, dialog and popup kinds, asset groups, and a family of DR-prefixed control kinds.
 * Nothing here runs; the types only fix names and integer values. Several enums encode groups in
 * numeric ranges, so a member's value, not only its name, carries meaning. ActiveSkillId and
 * CharacterType attach a path string to each member through System.ComponentModel.Description,
 * which can only be read by reflecting over the enum field. Sentinels differ by enum: some use
 * None = -1, some None = 0, some a last member, and some none at all.
 */
using System;



// <summary>
// 우리가 사용하는 액티브 스킬 Id를 전부다 기록해놓은 Enum
// </summary>
public enum ActiveSkillId
{
    /// <summary>
    /// None at -1 lies outside every skill range, since all other members are 0 or above. Note that
    /// default(ActiveSkillId) is 0, which is A000_Vulcan, so an unassigned field reads as a real
    /// skill rather than None.
    /// </summary>
    None = -1,

    ///////////////////////////////////////////////
    // 1. 용병 스킬 -> 000 ~ 999
    ///////////////////////////////////////////////
    // Swordman -> 000 ~ 019
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Swordman/Vulcan")]                   A000_Vulcan = 000,
    /// <summary>
    /// Leading zeros such as 001 or 020 are plain decimal in C#, so A020_ThunderShield is 20 and
    /// A080_SefirahOfSoul is 80. Each mercenary class owns a block of twenty, and integer division
    /// by 20 gives the block index, e.g. 83 / 20 = 4 for the Wizard block.
    /// </summary>
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Swordman/FalconsClaw")]              A001_FalconsClaw = 001,
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Swordman/SpiritSword")]              A002_SpiritSword = 002,
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Swordman/Earthquake")]               A003_Earthquake = 003,
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Swordman/HeroicDetermination")]      A004_HeroicDetermination = 004,
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Swordman/GodOfDestruction")]         A005_GodOfDestruction = 005,

    // Knight -> 020 ~ 039
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Night/ThunderShield")]               A020_ThunderShield = 020,
    /// <summary>
    /// The Knight block's Description paths use the folder segment Night as written. Any path edit
    /// here must keep exactly the spelling of the folder it points to.
    /// </summary>
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Night/InvincibleDefense")]           A021_InvincibleDefense = 021,
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Night/ScreamOfGround")]              A022_ScreamOfGround = 022,
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Night/CombatReadiness")]             A023_CombatReadiness = 023,
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Night/BattleFormation")]             A024_BattleFormation = 024,
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Night/GodOfDefense")]                A025_GodOfDefense = 025,

    // Archer -> 040 ~ 059
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Archer/ConcentratedMind")]           A040_ConcentratedMind = 040,
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Archer/IdentifiedWeakness")]         A041_IdentifiedWeakness = 041,
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Archer/CobraVenom")]                 A042_CobraVenom = 042,
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Archer/FlameArrow")]                 A043_FlameArrow = 043,
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Archer/FireShock")]                  A044_FireShock = 044,
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Archer/RuinArrow")]                  A045_RuinArrow = 045,

    // Mage -> 060 ~ 079
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Mage/SpiritOfHealing")]              A060_SpiritOfHealing = 060,
    /// <summary>
    /// Mage is the only mercenary block with seven entries, 060 through 066. Every other block
    /// stops at offset 5, which leaves offsets up to 19 free in each block for new skills.
    /// </summary>
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Mage/HealWind")]                     A061_HealWind = 061,
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Mage/LimboTime")]                    A062_LimboTime = 062,
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Mage/HolyShield")]                   A063_HolyShield = 063,
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Mage/HolyLight")]                    A064_HolyLight = 064,
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Mage/GodBlessing")]                  A065_GodBlessing = 065,
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Mage/AreaZero")]                     A066_AreaZero = 066,

    // Wizard -> 080 ~ 099
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Wizard/SefirahOfSoul")]              A080_SefirahOfSoul = 080,
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Wizard/BladeStorm")]                A081_BladeStorm = 081,
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Wizard/HeavensWrath")]                A082_HeavensWrath = 082,
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Wizard/Phoenix")]                    A083_Phoenix = 083,
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Wizard/HellFlame")]                  A084_HellFlame = 084,
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Wizard/DarkContract")]               A085_DarkContract = 085,

    // Berserker -> 100 ~ 119
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Berserker/Berserking")]              A100_Berserking = 100,
    /// <summary>
    /// The block order here runs Swordman, Knight, Archer, Mage, Wizard, Berserker, Assassin, which
    /// differs from ClassType's order. For example, block 2 is Archer here while ClassType value 2
    /// is Berserker, so no arithmetic maps a block index onto a ClassType.
    /// </summary>
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Berserker/DragonDance")]             A101_DragonDance = 101,
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Berserker/SpreadFear")]              A102_SpreadFear = 102,
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Berserker/BloodyMadness")]           A103_BloodyMadness = 103,
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Berserker/MadSlayer")]               A104_MadSlayer = 104,
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Berserker/NightOfFrenzy")]           A105_NightOfFrenzy = 105,

    // Assassin -> 120 ~ 139
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Assassin/MidnightRaid")]             A120_MidnightRaid = 120,
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Assassin/AuraOfDeath")]              A121_AuraOfDeath = 121,
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Assassin/DeathThroes")]              A122_DeathThroes = 122,
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Assassin/InvisibleSword")]           A123_InvisibleSword = 123,
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Assassin/Depredation")]              A124_Depredation = 124,
    [System.ComponentModel.Description("Prefab/Skill/Mercenary/Assassin/GodOfDeath")]               A125_GodOfDeath = 125,

    ///////////////////////////////////////////////
    // 2. 보스 스킬 -> 1000 ~ 1999
    ///////////////////////////////////////////////
    // OrcHero -> 1000 ~ 1019
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/OrcHero/Buff")]                   OrcHeroBuff = 1000,
    /// <summary>
    /// Boss skills start at 1000, with each boss owning twenty values. The offset within a block is
    /// the skill's position, e.g. OrcHeroDash = 1002 is offset 2 in block (1002 - 1000) / 20 = 0.
    /// </summary>
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/OrcHero/Jump")]                   OrcHeroJump = 1001,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/OrcHero/Dash")]                   OrcHeroDash = 1002,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/OrcHero/Call")]                   OrcHeroCall = 1003,

    // BombGoblin -> 1020 ~ 1039
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/BombGoblin/StunBomb")]            BombGoblinStunBomb = 1020,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/BombGoblin/NormalBomb")]          BombGoblinNormalBomb = 1021,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/BombGoblin/RandomBomb")]          BombGoblinRandomBomb = 1022,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/BombGoblin/SelfBomb")]            BombGoblinSelfBomb = 1023,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/BombGoblin/RandomDelayBomb")]     BombGoblinRandomDelayBomb = 1024,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/BombGoblin/TwoBomb")]             BombGoblinTwoBomb = 1025,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/BombGoblin/Buff")]                BombGoblinBuff = 1026,

    // OrcHeroWizard -> 1040 ~ 1059
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/OrcHeroWizard/PoisonBall")]       OrcHeroWizardPoisonBall = 1040,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/OrcHeroWizard/Explosion")]        OrcHeroWizardExplosion = 1041,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/OrcHeroWizard/Call")]             OrcHeroWizardCall = 1042,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/OrcHeroWizard/KnockBack")]        OrcHeroWizardKnockBack = 1043,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/OrcHeroWizard/RoundStun")]        OrcHeroWizardRoundStun = 1044,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/OrcHeroWizard/PoisonField")]      OrcHeroWizardPoisonField = 1045,

    // TrollHero -> 1060 ~ 1079
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/TrollHero/ThreeAttack")]          TrollHeroThreeAttack = 1060,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/TrollHero/PullAttack")]           TrollHeroPullAttack = 1061,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/TrollHero/SpinAttack")]           TrollHeroSpinAttack = 1062,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/TrollHero/Call")]                 TrollHeroCall = 1063,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/TrollHero/Buff")]                 TrollHeroBuff = 1064,

    // StoneGolem -> 1080 ~ 1099
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/StoneGolem/StunAttack")]          StoneGolemStunAttack = 1080,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/StoneGolem/Laser")]               StoneGolemLaser = 1081,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/StoneGolem/RoundShock")]         StoneGolemRoundShock = 1082,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/StoneGolem/Earthquake")]         StoneGolemEarthquake = 1083,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/StoneGolem/Spin")]                StoneGolemSpin = 1084,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/StoneGolem/Buff")]                StoneGolemBuff = 1085,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/StoneGolem/Jump")]                StoneGolemJump = 1086,

    // SkeletonHero -> 1100 ~ 1119
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/SkeletonHero/SwordSpin")]         SkeletonHeroSwordSpin = 1100,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/SkeletonHero/Jump")]              SkeletonHeroJump = 1101,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/SkeletonHero/SwordArrow")]        SkeletonHeroSwordArrow = 1102,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/SkeletonHero/Illusion")]          SkeletonHeroIllusion = 1103,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/SkeletonHero/Call")]              SkeletonHeroCall = 1104,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/SkeletonHero/Buff")]              SkeletonHeroBuff = 1105,

    // Oculus -> 1120 ~ 1139
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/Oculus/Pulling")]                 OculusPulling = 1120,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/Oculus/RoundExplosion1")]         OculusRoundExplosion1 = 1121,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/Oculus/RoundExplosion2")]         OculusRoundExplosion2 = 1122,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/Oculus/LineExplosion")]           OculusLineExplosion = 1123,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/Oculus/MagicBall")]               OculusMagicBall = 1124,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/Oculus/Meteor")]                  OculusMeteor = 1125,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/Oculus/Call")]                    OculusCall = 1126,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/Oculus/Buff")]                    OculusBuff = 1127,

    // Inanna -> 1140 ~ 1159
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/Inanna/SummonBomb")]              InannaSummonBomb = 1140,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/Inanna/SwordAttack")]             InannaSwordAttack = 1141,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/Inanna/PushLine")]                InannaPushLine = 1142,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/Inanna/DarkField")]               InannaDarkField = 1143,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/Inanna/DarkShield")]              InannaDarkShield = 1144,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/Inanna/TargetBoom")]              InannaTargetBoom = 1145,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/Inanna/PatternBoom")]             InannaPatternBoom = 1146,
    /// <summary>
    /// Inanna's block uses ten values, 1140 through 1149, which is the most of any boss. Oculus
    /// uses eight and OrcHero four.
    /// </summary>
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/Inanna/AllStun")]                 InannaAllStun = 1147,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/Inanna/OneKill")]                 InannaOneKill = 1148,
    [System.ComponentModel.Description("Prefab/Skill/Monster/Boss/Inanna/Summon")]                  InannaSummon = 1149,


    ///////////////////////////////////////////////
    // 3. 일반 몬스터 스킬 -> 2000 ~ 2999
    ///////////////////////////////////////////////
    // OrcMage -> 2000 ~ 2009
    [System.ComponentModel.Description("Prefab/Skill/Monster/Normal/Orc/OrcMage/Healing")]          OrcMageHealing = 2000,

    // SkeletonKnight -> 2210 ~ 2219
    [System.ComponentModel.Description("Prefab/Skill/Monster/Normal/Skeleton/SkeletonKnight/ForcedTarget")]    SkeletonKnightForedTarget = 2210,

    // SkeletonArcher -> 2220 ~ 2229
    [System.ComponentModel.Description("Prefab/Skill/Monster/Normal/Skeleton/SkeletonArcher/PoisonArrow")] SkeletonArcherPoisonArrow = 2220,

    // SkeletonMage -> 2230 ~ 2239
    [System.ComponentModel.Description("Prefab/Skill/Monster/Normal/Skeleton/SkeletonMage/Healing")]       SkeletonMageHealing = 2230,

    // SkeletonWizard -> 2240 ~ 2259
    [System.ComponentModel.Description("Prefab/Skill/Monster/Normal/Skeleton/SkeletonWizard/Teleport")]    SkeletonWizardTeleport = 2240,
    /// <summary>
    /// Normal monster blocks are sparse. OrcMage takes 2000, the Skeleton blocks begin at 2210, and
    /// SkeletonWizard alone uses two values, 2240 and 2241, inside its twenty-wide block.
    /// </summary>
    [System.ComponentModel.Description("Prefab/Skill/Monster/Normal/Skeleton/SkeletonWizard/Summon")]      SkeletonWizardSummon = 2241,
	
} // public enum ActiveSkillId
	
	
	
/// <summary>
/// None is 0, so a default-initialized value selects no module. Tapjoy is 1 and Admob is 2.
/// </summary>
public enum AdModuleType
{
	None = 0,
	Tapjoy,
	Admob
} // public enum AdModuleType

/// <summary>
/// With no explicit values, BANNER is 0 and also the default, and IAB_MRECT is 4. Reordering these
/// members changes every value after the moved one.
/// </summary>
public enum AdmobBannerSize
{
	BANNER,
	SMART_BANNER,
	IAB_BANNER,
	IAB_LEADERBOARD,
	IAB_MRECT
} // public enum AdmobBannerSize
	
	

/// <summary>
/// There is no None member, so Idle at 0 is both the resting state and the default of any field of
/// this type.
/// </summary>
public enum AnimateUpDownStateType
{
	Idle,			// 정지중
	RunningUp,		// 상승중
	RunningDown,	// 하강중
	Recovering,		// 회복중
	
} // public enum AnimateUpDownStateType



/// <summary>
/// Percent is 0 and therefore the default, so an unset value reads as a percentage rather than a
/// constant.
/// </summary>
public enum ApplicationValueType
{
	Percent,
	Constant,
} // public enum ApplicationValueType



/// <summary>
/// AntiEffect and UnBeatable share names with ConditionEffectType members but hold 1 and 2 here
/// versus 2 and 3 there. Casting between the two enums therefore gives the wrong member.
/// </summary>
public enum ArmorType
{
	Normal = 0,
	AntiEffect,
	UnBeatable,
} // public enum ArmorType



/// <summary>
/// Max comes out as 21: None 0, then twenty asset groups numbered 1 through 20. An array sized by
/// Max therefore also has a slot for None at index 0. New groups must go before Max so that it
/// stays the count.
/// </summary>
public enum AssetFileType
{
	None = 0,
	
	GameSceneUIAssets,
	BD_Inner_Assets,
	CharacterThumbnailAssets,
	
	ACC_Assets,
	AR_FA_Assets,
	AR_IR_Assets,
	AR_LE_Assets,
	WE_AR_Assets,
	WE_AS_Assets,
	WE_BE_Assets,
	WE_KN_Assets,
	WE_MA_Assets,
	WE_SW_Assets,
	WE_WI_Assets,
	
	AchievementAssets,
	Mercenary_64_Assets,
	Mercenary_108_Assets,
	
	SkillIcon64Assets,
	SkillIcon100Assets,
	
	StoryAssets,
	
	Max,
}	// public enum AssetFileType



/// <summary>
/// The left positions occupy 0 through 2 and the right positions 3 through 5, so a value below 3 is
/// a left side. Max is 6, the number of real positions, and None at -1 falls outside that range.
/// </summary>
public enum AttackLocation
{
    None = -1,

    LeftUp = 0,
    LeftDown,
    Left,
    RightUp,
    RightDown,
    Right,

    Max,
} // public enum AttackLocation



/// <summary>
/// None is 0, so an unset range type is neither Melee (1) nor Range (2).
/// </summary>
public enum AttackRangeType
{
    None = 0,
    Melee,
    Range,
} // public enum AttackRangeType



/// <summary>
/// None is -1, so default(BarrackDescDataType) is MercEntry at 0, not None.
/// </summary>
public enum BarrackDescDataType
{
	None = -1,
	MercEntry,
	MercInven,
	Item,
	SkillSlot,
} // public enum BarrackDescDataType
	
	
	
/// <summary>
/// The explicit int base is the same underlying type enums get by default. The values are
/// StageClear 0, StageFailed 1 and ChapterClear 2.
/// </summary>
public enum BgmSoundId : int
{
	StageClear = 0,
	StageFailed,
	
	ChapterClear,
} // public enum BgmSoundId



/// <summary>
/// The only member is 0, so the default value is DepredationBonus. Any new members take values
/// after it.
/// </summary>
public enum BoundingTextType
{
	DepredationBonus = 0,
}



/// <summary>
/// None is 0 and the default, and Buff and Debuff follow as 1 and 2.
/// </summary>
public enum BuffEffectType
{
    None = 0,
    Buff,
    Debuff,
} // public enum BuffEffectType



/// <summary>
/// The no-value marker NoData comes last at 7 rather than being a -1 or 0 sentinel. As a result,
/// Street at 0 is the default, and inserting a building before NoData raises NoData's value.
/// </summary>
public enum BuildingType
{
	Street = 0,
	Barrack,
	Forge,
	Pub,
	HallOfFame,
	BlackMarket,
	Gate,
	NoData
} // public enum BuildingType



/// <summary>
/// IndirectBlackOut through IndirectZoomOut share names with DREffectType's four members but sit at
/// 3 through 6 instead of 0 through 3. Each value here is therefore 3 higher than its namesake
/// there.
/// </summary>
public enum CallbackHandleType
{
	GameObjectDestroy,
	GameObjectEnable,
	GameObjectDisable,
	IndirectBlackOut,
	IndirectWhiteOut,
	IndirectZoomIn,
	IndirectZoomOut,
	IndirectScreenShock,
	ETC,
} // public enum CallbackHandleType



/// <summary>
/// None is -1, so default(CashItemCategory) is SefirahBox at 0.
/// </summary>
public enum CashItemCategory
{
	None = -1,
	SefirahBox,		// 세피라 박스
	RandomBox,		// 랜덤 박스
}



/// <summary>
/// None is the last member, at 4, so default(CashItemType) is Sefirah500 at 0, not None. Adding
/// items before None shifts None's value.
/// </summary>
public enum CashItemType
{
	Sefirah500,
	Sefirah1100,
	Sefirah1700,
	RandomUniqueBox,
	None,
}



/// <summary>
/// Values run in implicit sequences from each explicit start: 0 for basic types, 100 for heroes,
/// 200 for normal monsters and 300 for bosses. Inserting a member mid-run shifts every later member
/// of that run, which matters for any stored value of this serializable type.
/// </summary>
[System.Serializable]
public enum CharacterType
{
	None = -1,

	// PC
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Mercenaries/Swordman_Aaron_M")]	Swordman_N_M = 0,
	/// <summary>
	/// The seven basic members hold 0 through 6 in the same order as ClassType's Swordman through
	/// Assassin, so their integer values are equal. Each basic member reuses the Description path
	/// of a hero member, e.g. Swordman_N_M and Swordman_Aaron_M share one path.
	/// </summary>
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Mercenaries/Knight_Harry_M")]	Knight_N_M,
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Mercenaries/Berserker_Kelvin_M")]	Berserker_N_M,
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Mercenaries/Archer_Olga_F")]		Archer_N_F,
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Mercenaries/Wizard_Lisianthus_F")]Wizard_N_F,
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Mercenaries/Mage_Landora_F")]		Mage_N_F,
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Mercenaries/Assassin_Emily_F")]	Assassin_N_F,
	
	// 100 ~ 199 : PC 영웅
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Mercenaries/Swordman_Aaron_M")]	Swordman_Aaron_M = 100,
	/// <summary>
	/// Hero values count up from 100: Mage_Angela_F is 101, Archer_Olga_F is 106 and
	/// Assassin_Axmed_F is 113. Unlike the basic members, this run is not sorted by class.
	/// </summary>
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Mercenaries/Mage_Angela_F")]	Mage_Angela_F,
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Mercenaries/Knight_Harry_M")]	Knight_Harry_M,
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Mercenaries/Berserker_Ariana_F")]Berserker_Ariana_F,
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Mercenaries/Swordman_Konrad_M")]Swordman_Konrad_M,
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Mercenaries/Knight_Walter_M")]	Knight_Walter_M,
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Mercenaries/Archer_Olga_F")]	Archer_Olga_F,
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Mercenaries/Archer_Hilda_F")]	Archer_Hilda_F,
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Mercenaries/Mage_Landora_F")]	Mage_Landora_F,
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Mercenaries/Wizard_Lisianthus_F")]Wizard_Lisianthus_F,
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Mercenaries/Wizard_Azra_F")]	Wizard_Azra_F,
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Mercenaries/Berserker_Kelvin_M")]	Berserker_Kelvin_M,
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Mercenaries/Assassin_Emily_F")]	Assassin_Emily_F,
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Mercenaries/Assassin_Axmed_F")]	Assassin_Axmed_F,
	
	// 200 ~ 299 : Monster 일반
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Monsters/Orc/Orc_Swordman")]	Orc_Swordman = 200,
	/// <summary>
	/// Normal monsters run from Orc_Swordman at 200 to Box_Goblin at 215. The Troll members start
	/// at 206 and the Skeleton members at 209, so species are contiguous but not aligned to round
	/// numbers.
	/// </summary>
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Monsters/Orc/Orc_Axe")]		Orc_Axe,
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Monsters/Orc/Orc_Archer")]		Orc_Archer,
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Monsters/Orc/Orc_Mage")]		Orc_Mage,
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Monsters/Orc/Orc_Wizard")]		Orc_Wizard,
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Monsters/Orc/Orc_Warrior")]		Orc_Warrior,

	[System.ComponentModel.Description("GameData/Characters/ModuleData/Monsters/Troll/Troll_Archer")]		Troll_Archer,
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Monsters/Troll/Troll_Swordman")]	Troll_Swordman,
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Monsters/Troll/Troll_Warrior")]	Troll_Warrior,

	[System.ComponentModel.Description("GameData/Characters/ModuleData/Monsters/Skeleton/Skeleton_Archer")]	Skeleton_Archer,
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Monsters/Skeleton/Skeleton_Knight")]	Skeleton_Knight,
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Monsters/Skeleton/Skeleton_Mage")]		Skeleton_Mage,
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Monsters/Skeleton/Skeleton_Swordman")]	Skeleton_Swordman,
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Monsters/Skeleton/Skeleton_Wizard")]	Skeleton_Wizard,

	[System.ComponentModel.Description("GameData/Characters/ModuleData/Monsters/Etc/Golem_Tree")]		Golem_Tree,
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Monsters/Etc/Box_Goblin")]		Box_Goblin,

	// 300 ~ 399 : Monster 보스
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Monsters/Boss/Orc_Hero")]			Orc_Hero = 300,
	/// <summary>
	/// Boss values run from Orc_Hero at 300 to Inanna at 309. Ariana_Boss at 303 and Assassin_Boss
	/// at 306 point into the Mercenaries folder, reusing the paths of Berserker_Ariana_F and
	/// Assassin_Emily_F.
	/// </summary>
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Monsters/Boss/Bomb_Goblin")]		Bomb_Goblin,
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Monsters/Boss/Orc_Hero_Wizard")]	Orc_Hero_Wizard,
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Mercenaries/Berserker_Ariana_F")]	Ariana_Boss,
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Monsters/Boss/Troll_Hero")]		Troll_Hero,
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Monsters/Boss/Stone_Golem")]		Stone_Golem,
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Mercenaries/Assassin_Emily_F")]	Assassin_Boss,
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Monsters/Boss/Skeleton_Hero")]		Skeleton_Hero,
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Monsters/Boss/Oculus")]			Oculus,
	[System.ComponentModel.Description("GameData/Characters/ModuleData/Monsters/Boss/Inanna")]			Inanna,
	
} // public enum CharacterType






/// <summary>
/// Start at 0 and End at 10 bracket the other nine members, so a value strictly between them is
/// neither the first nor the last event.
/// </summary>
public enum CherryEventType
{
    Start = 0,
    Collision,
    Effect,
    Fire,
    Cancel,
    Move,
    SoundOnly,
    Flash,
    Shaken,
    Bounding,
    End
} // public enum CherryEventType




/// <summary>
/// DualFighter at 7, Criple at 8 and SoulLinker at 9 have no matching CharacterType member or
/// ActiveSkillId block in these enums. None is -1, so the default is Swordman at 0.
/// </summary>
public enum ClassType
{
	None = -1,
	Swordman,
	Knight,
	Berserker,
	Archer,
	Wizard,
	Mage,
	Assassin,
	DualFighter,
	Criple,
	SoulLinker,
} // public enum ClassType




/// <summary>
/// Normal at 0 is the default, so an unset clear condition means the defeat-all case noted beside
/// it.
/// </summary>
public enum ClearCondition
{
	Normal = 0,			// 격파
	Timer,				// 생존
	NeutralSurvivor,	// 호위
	TimerHide,			// 기습
	TargetDied,			// 처치
} // public enum ClearCondition



/// <summary>
/// Status at 0 is the default. Compare ArmorType, where AntiEffect and UnBeatable carry values 1
/// and 2 instead.
/// </summary>
public enum ConditionEffectType
{
	Status,
	Stun,
	AntiEffect,
	UnBeatable,
	Invisible,
	AdditionalDamage,
	ForcedTarget,
} // public enum ConditionEffectType



/// <summary>
/// None is 0, and Died is highest at 8. The values of Standby (2), Stun (7) and Died (8) differ
/// from DefaultAnimation's members of the same names.
/// </summary>
public enum ConditionType
{
	None = 0,
	Appear,
	Standby,
	Moving,
	Attacking,
	Skill,
	Hit,
	Stun,
	Died,
} // public enum ConditionType


/// <summary>
/// Only strict comparisons are named, and there is no equality member. LessThan at 0 is the
/// default.
/// </summary>
public enum ConditionValueType
{
	LessThan,
	MoreThan,
} // public enum ConditionValueType



/// <summary>
/// The values fall into three groups of three: answers 0 to 2, menu actions 3 to 5, and stage
/// results 6 to 8.
/// </summary>
public enum ConfirmDialogButtonType
{
	Yes = 0,
	No,
	OK,
	
	Resume,
	Restart,
	Back,
	
	StageClear,		// 스테이지 클리어
	SegmentPass,	// 스테이지 구간을 무사히 통과했습니다
	StageFail,		// 실패
	
} // public enum ConfirmDialogButtonType



/// <summary>
/// InGameMenu at 0 is the default. MainSceneYesNo is 1.
/// </summary>
public enum ConfirmDialogType
{
	InGameMenu = 0,
	MainSceneYesNo,
}	// public enum ConfirmDialogType



/// <summary>
/// The server results form two success and two failure variants at 1 through 4, and SpendAdPoint is
/// 5. None at 0 is the default.
/// </summary>
public enum ConfirmationPopupType
{
	None = 0,
	
	UploadSuccessfulToServer01,
	UploadSuccessfulToServer02,
	UploadFailedToServer01,
	UploadFailedToServer02,
	
	SpendAdPoint,
}	// public enum ConfirmationPopupType



/// <summary>
/// None is 0 and the default. Gold, Sefirah and Dollar follow as 1, 2 and 3.
/// </summary>
public enum CurrencyType
{
	None = 0,
	Gold,		// 금화
	Sefirah,	// 세피라 (캐시)
	Dollar,		// 달러
}



/// <summary>
/// Mercenary at 0 is the default side for any unset field. The neutral sides are 2 and 3, and
/// NoBrain is 4.
/// </summary>
[System.Serializable]
public enum DRBelongForceType
{
	Mercenary = 0,
	Enemy,
	
	NeutralGood,
	NeutralEvil,
	
	NoBrain,	// 뇌도 없는 ^^
} // public enum DRBelongForceType


/// <summary>
/// Walk at 0 is the default, and Teleport is the highest value at 9.
/// </summary>
public enum DRCharacterActType
{
	Walk = 0,
	Run,
	Attack,
	Skill,
	StateChange,
	HealthPoint,
	FaceTo,
	Emoticon,
	AntiEffect,
	Teleport,
} // public enum DRCharacterActType



/// <summary>
/// Keep at 0 is the default, so an unset behavior keeps the character in place rather than escaping
/// or fading.
/// </summary>
public enum DRCharacterPostBehaviorType
{
    Keep = 0,
    EscapeToLeft,
    EscapeToRight,
    FadeOut,
}



/// <summary>
/// The members run 0 through 3. CallbackHandleType's Indirect members of the same names sit 3
/// higher.
/// </summary>
public enum DREffectType
{
	BlackOut = 0,
	WhiteOut,
	ZoomIn,
	ZoomOut,
} // public enum DREffectType


/// <summary>
/// The values are a sign rather than an index, so casting to int gives -1 or 1. For example, 3 *
/// (int)LookLeft = -3. There is no 0 member, so default(DRFaceDirection) matches neither name.
/// </summary>
public enum DRFaceDirection : int
{
	LookLeft = -1,
	LookRight = 1,
} // public enum DRFaceDirection



/// <summary>
/// Sequence at 0 is the default. Spawn is 1.
/// </summary>
public enum DRFlowType
{
	Sequence = 0,
	Spawn,
} // public enum DRFlowType


/// <summary>
/// CameraControl at 0 and SpeechControl at 1 hold the same names and values as DRShotType's two
/// members.
/// </summary>
public enum DRShortControlType
{
	CameraControl = 0,
	SpeechControl,
	CharacterControl,
	EffectControl,
	TitleBar,
	PrologueStory,
} // public enum DRShortControlType


/// <summary>
/// These two members equal DRShortControlType's first two by both name and value.
/// </summary>
public enum DRShotType
{
	CameraControl = 0,
	SpeechControl,
} // public enum DRShotType



/// <summary>
/// SpeechDialog at 0 is the default. VoidSpeech is 1 and ScreenFade is 2.
/// </summary>
public enum DRSpeechType
{
	SpeechDialog = 0,
	VoidSpeech,
	ScreenFade,
} // public enum DRSpeechType



/// <summary>
/// Normal at 0 is the default. Confuse is 1.
/// </summary>
public enum DRStateChangeType
{
	Normal = 0,
	Confuse,
} // public enum DRStateChangeType


/// <summary>
/// The only member is Normal at 0, which is therefore also the default.
/// </summary>
public enum DRTitleBarType
{
	Normal = 0,
} // public enum DRTitleBarType





/// <summary>
/// Standby at 0 is the default. These values differ from ConditionType's same-named members, so the
/// two enums cannot be cast into each other.
/// </summary>
public enum DefaultAnimation
{
	Standby,
	Stun,
	Died,
	
}	// public enum DefaultAnimation



/// <summary>
/// SpeechBox at 0 is the default. Popup is 1.
/// </summary>
public enum DialogAssetGroupType
{
	SpeechBox = 0,
	Popup,
} // public enum DialogAssetGroupType



/// <summary>
/// LargeGoldNSefirah at 0 is the default title style for any unset field.
/// </summary>
public enum DialogTitleType
{
	LargeGoldNSefirah,		// 큰 폰트 계셔 있음 (그 씬에서 가장 중요한, 자주 바뀌는 재화) (예: 숙소, 전당)
	LargeSingleString,		// 큰 폰트 (해당 씬에 관련된 타이틀) (예: 바브리사 숙소, 난전시장, 대장간)
	SmallSingleString,		// 작은 폰트 (그 외 나머지)
}	// public enum DialogTitleType



/// <summary>
/// None is -1, so default(DragMutexTargetType) is EntryList at 0, not None.
/// </summary>
public enum DragMutexTargetType
{
	None = -1,
	EntryList,
	ItemSlotList,
	MercInvenList,
	ItemInvenList,
} // public enum DragMutexTargetType
