/// <summary>
/// Declares the project-wide enumerations, plus one listener interface, that other scripts use as
/// shared identifiers. SkillId spaces its values into numeric ranges: player active skills sit in
/// blocks of twenty from 0, passive skills from 500, boss monster skills in blocks of twenty from
/// 1000, other monster skills from 2000, and P_ monster entries at 3000 and 3100. Several enums
/// attach System.ComponentModel.Description strings, which reflection can read back from a value.
/// Some enums end in a Max member whose number equals the count of members before it. Most others
/// take C#'s implicit numbering, where each member is one more than the previous.
/// </summary>
public enum SkillId
{
	/// <summary>
	/// 未設定
	/// </summary>
	None = -1,
    /// <summary>
    /// Active skills take blocks of twenty: 0–5, 20–25, 40–45, 60–66, 80–85, 100–105 and 120–125.
    /// None stays at -1, outside every block, so an unset id can never equal a real skill. In most
    /// annotated members the Description text repeats the member name.
    /// </summary>
    [System.ComponentModel.Description("A000_Vulcan")]
	A000_Vulcan = 0,
	[System.ComponentModel.Description("A001_FalconsClaw")]
	A001_FalconsClaw = 1,
    //혼의 검
    [System.ComponentModel.Description("A002_SpiritSword")]
	A002_SpiritSword = 2,
	//지진
	[System.ComponentModel.Description("A003_Earthquake")]
	A003_Earthquake = 3,
	//용맹한 결단
	[System.ComponentModel.Description("A004_HeroicDetermination")]
	A004_HeroicDetermination = 4,
	//파괴의 신
	[System.ComponentModel.Description("A005_GodOfDestruction")]
	A005_GodOfDestruction = 5,

	//천둥 방패
	[System.ComponentModel.Description("A020_ThunderShield")]
	A020_ThunderShield = 20,
	//불가침의 방어
	[System.ComponentModel.Description("A021_InvincibleDefense")]
	A021_InvincibleDefense = 21,
	//땅의 외침
	[System.ComponentModel.Description("A022_ScreamOfGround")]
	A022_ScreamOfGround = 22,
	//전투의 준비
	[System.ComponentModel.Description("A023_CombatReadiness")]
	A023_CombatReadiness = 23,
	//전투 진형
	[System.ComponentModel.Description("A024_BattleFormation")]
	A024_BattleFormation = 24,
	//방어의 신
	[System.ComponentModel.Description("A025_GodOfDefense")]
	A025_GodOfDefense = 25,

	//정신 집중
	[System.ComponentModel.Description("A040_ConcentratedMind")]
	A040_ConcentratedMind =	40,
	//약점 파악
	[System.ComponentModel.Description("A041_IdentifiedWeaknesses")]
	A041_IdentifiedWeakness = 41,
	//코브라의 독
	[System.ComponentModel.Description("A042_CobraVenom")]
	A042_CobraVenom = 42,
	//화염 화살
	[System.ComponentModel.Description("A043_FlameArrow")]
	A043_FlameArrow = 43,
	//화염의 충격
	[System.ComponentModel.Description("A044_FireShock")]
	A044_FireShock = 44,
	//파멸의 화살
	[System.ComponentModel.Description("A045_RuinArrow")]
	A045_RuinArrow = 45,

	//치유의 정령
	[System.ComponentModel.Description("A060_SpiritOfHealing")]
	A060_SpiritOfHealing = 60,
	//힐의 바람
	[System.ComponentModel.Description("A061_HealWind")]
	A061_HealWind = 61,
	/// <summary>
	/// The 60 block holds seven entries, 60 through 66, one more than the other active blocks, and
	/// still ends well before 80.
	/// </summary>
	[System.ComponentModel.Description("A062_LimboTime")]
	A062_LimboTime = 62,
	//성스러운 방패
	[System.ComponentModel.Description("A063_HolyShield")]
	A063_HolyShield = 63,
	//성스러운 빛
	[System.ComponentModel.Description("A064_HolyLight")]
	A064_HolyLight = 64,
	//신성의 축복
	[System.ComponentModel.Description("A065_GodBlessing")]
	A065_GodBlessing = 65,
	//소멸지대
	[System.ComponentModel.Description("A066_AreaZero")]
	A066_AreaZero = 66,

	//소울의 세피라
	[System.ComponentModel.Description("A080_SefirahOfSoul")]
	A080_SefirahOfSoul = 80,
	//브레이드 스톰
	[System.ComponentModel.Description("A081_BladeStorm")]
	A081_BladeStorm = 81,
	//헤븐즈 레스
	[System.ComponentModel.Description("A082_HeavensWrath")]
	A082_HeavensWrath = 82,
	//불사조
	[System.ComponentModel.Description("A083_Phoenix")]
	A083_Phoenix = 83,
	//지옥 화염
	[System.ComponentModel.Description("A084_HellFlame")]
	A084_HellFlame = 84,
	//암흑 계약
	[System.ComponentModel.Description("A085_DarkContract")]
	A085_DarkContract = 85,

	//발광
	[System.ComponentModel.Description("A100_Berserking")]
	A100_Berserking = 100,
	//용의 춤
	[System.ComponentModel.Description("A101_DragonDance")]
	A101_DragonDance = 101,
	/// <summary>
	/// The entries in the 100 block run 100 to 105 with no gaps, like the other active blocks.
	/// </summary>
	[System.ComponentModel.Description("A102_SpreadFear")]
	A102_SpreadFear = 102,
	//격노
	[System.ComponentModel.Description("A103_BloodyMadness")]
	A103_BloodyMadness = 103,
	[System.ComponentModel.Description("A104_MadSlayer")]
	A104_MadSlayer = 104,
	[System.ComponentModel.Description("A105_NightOfFrenzy")]
	A105_NightOfFrenzy = 105,

	/// <summary>
	/// The 120 block is the last active block. It ends at 125, far below the passive range at 500.
	/// </summary>
	[System.ComponentModel.Description("A120_MidnightRaid")]
	A120_MidnightRaid = 120,
	//죽음의 기운
	[System.ComponentModel.Description("A121_AuraOfDeath")]
	A121_AuraOfDeath = 121,
	//죽음의 진통
	[System.ComponentModel.Description("A122_DeathThroes")]
	A122_DeathThroes = 122,
	//보이지 않는 검
	[System.ComponentModel.Description("A123_InvisibleSword")]
	A123_InvisibleSword = 123,
	[System.ComponentModel.Description("A124_Depredation")]
	A124_Depredation = 124,
	[System.ComponentModel.Description("A125_GodOfDeath")]
	A125_GodOfDeath = 125,

    // Include Passive Skill
    [System.ComponentModel.Description("P000_GnomishProtection")]
    P000_GnomishProtection = 500,
    
	/// <summary>
	/// Passive values are 500 plus the number in the prefix: P001 is 501, and P015 is 515.
	/// </summary>
	[System.ComponentModel.Description("P001_AuraOfHero")]
	P001_AuraOfHero = 501,
    
    [System.ComponentModel.Description("P002_LightOfCourage")]
    P002_LightOfCourage = 502,
    
    [System.ComponentModel.Description("P003_AresProtection")]
    P003_AresProtection = 503,
    
    [System.ComponentModel.Description("P004_SpeedAttack")]
    P004_SpeedAttack = 504,
    
    [System.ComponentModel.Description("P005_OutlawAttack")]
    P005_OutlawAttack = 505,
    
    [System.ComponentModel.Description("P006_FindWeakness")]
    P006_FindWeakness = 506,
    
    [System.ComponentModel.Description("P007_ThrustHome")]
    P007_ThrustHome = 507,
    
    [System.ComponentModel.Description("P008_WhispersOfHealing")]
    P008_WhispersOfHealing = 508,
    
    [System.ComponentModel.Description("P009_IronBody")]
    P009_IronBody = 509,
    
    [System.ComponentModel.Description("P010_ImmortalTroop")]
    P010_ImmortalTroop = 510,
    
    [System.ComponentModel.Description("P011_DelightOfPain")]
    P011_DelightOfPain = 511,
    
    [System.ComponentModel.Description("P012_SkillTraining")]
    P012_SkillTraining = 512,
    
    [System.ComponentModel.Description("P013_PreciseSkill")]
    P013_PreciseSkill = 513,
    
    [System.ComponentModel.Description("P014_ExcellentSkill")]
    P014_ExcellentSkill = 514,
    
    [System.ComponentModel.Description("P015_SkillMaster")]
    P015_SkillMaster = 515,

    // Monster
    OrcHeroBuff = 1000,
    /// <summary>
    /// Boss monsters each get a block of twenty from 1000: OrcHero 1000, BombGoblin 1020,
    /// OrcHeroWizard 1040, TrollHero 1060, StoneGolem 1080, SkeletonHero 1100, Oculus 1120, Inanna
    /// 1140. Unlike the player skills, these members carry no Description attribute, so reflection
    /// finds no text for them.
    /// </summary>
    OrcHeroJump = 1001,
    OrcHeroDash = 1002,
    OrcHeroCall = 1003,

    BombGoblinStunBomb = 1020,
    BombGoblinNormalBomb = 1021,
    BombGoblinRandomBomb = 1022,
    BombGoblinSelfBomb = 1023,
    BombGoblinRandomDelayBomb = 1024,
    BombGoblinTwoBomb = 1025,
    BombGoblinBuff = 1026,


    OrcHeroWizardPoisonBall = 1040,
    OrcHeroWizardExplosion = 1041,
    OrcHeroWizardCall = 1042,
    OrcHeroWizardKnockBack = 1043,
    OrcHeroWizardRoundStun = 1044,
    OrcHeroWizardPoisonField = 1045,

    TrollHeroThreeAttack = 1060,
    TrollHeroPullAttack = 1061,
    TrollHeroSpinAttack = 1062,
    TrollHeroCall = 1063,
    TrollHeroBuff = 1064,
 
    StoneGolemStunAttack = 1080,
    StoneGolemLaser = 1081,
    StoneGolemRoundShock = 1082,
    StoneGolemEarthquake = 1083,
    StoneGolemSpin = 1084,
    StoneGolemBuff = 1085,
    StoneGolemJump = 1086,

    SkeletonHeroSwordSpin = 1100,
    SkeletonHeroJump = 1101,
    SkeletonHeroSwordArrow = 1102,
    SkeletonHeroIllusion = 1103,
    SkeletonHeroCall = 1104,
    SkeletonHeroBuff = 1105,

    OculusPulling = 1120,
    OculusRoundExplosion1 = 1121,
    OculusRoundExplosion2 = 1122,
    OculusLineExplosion = 1123,
    OculusMagicBall = 1124,
    OculusMeteor = 1125,
    OculusCall = 1126,
    OculusBuff = 1127,

    /// <summary>
    /// Inanna uses ten slots, 1140 to 1149, which is half its block and the most of any monster.
    /// </summary>
    InannaSummonBomb = 1140,
    InannaSwordAttack = 1141,
    InannaPushLine = 1142,
    InannaDarkField = 1143,
    InannaDarkShield = 1144,
    InannaTargetBoom = 1145,
    InannaPatternBoom = 1146,
    InannaAllStun = 1147,
    InannaOneKill = 1148,
    InannaSummon = 1149,


    /// <summary>
    /// Regular monster skills start at 2000, and the skeleton group is keyed by tens from 2210.
    /// SkeletonWizard uses two consecutive values, 2240 and 2241.
    /// </summary>
    OrcMageHealing = 2000,

    SkeletonKnightForedTarget = 2210,
    SkeletonArcherPoisonArrow = 2220,
    SkeletonMageHealing = 2230,
    SkeletonWizardTeleport = 2240,
    SkeletonWizardSummon = 2241,

    /// <summary>
    /// The P_ entries sit alone at 3000 and 3100, apart from the player passives at 500.
    /// </summary>
    P_OrcArcherSlowAttaking = 3000,
    P_TrollArcherSlowAttaking = 3100,
}

/// <summary>
/// Skill 대상 타입
/// </summary>
public enum SkillInvokableTarget
{
    /// <summary>
    /// 없음
    /// </summary>
    None = 0,
    /// <summary>
    /// 지형
    /// </summary>
    Land,
    /// <summary>
    /// 아군
    /// </summary>
    Our,
    /// <summary>
    /// 적군
    /// </summary>
    Enemy,
    /// <summary>
    /// 모두
    /// </summary>
    AllCharacters,
}

/// <summary>
/// Both values are explicit: Effect is 0 and BGM is 1.
/// </summary>
public enum SoundType
{
    Effect = 0,
    BGM = 1,
}
/// <summary>
/// The implicit values run from NameEdge = 0 to SpeechWidthExpender = 5.
/// </summary>
public enum SpeechBoxSpriteType
{
    NameEdge, NameWidthExpenderOne, NameWidthExpenderTwo,
    NameCenter, SpeechEdge, SpeechWidthExpender
}
public enum SpeechDialogType { BattleSpeech, MainSpeech, MainSpeechNonNametag }
public enum SpeechLineStateType { UpperLine, LowerLine }
/// <summary>
/// Max = 6 equals the number of render modes listed before it, from AlphaBlend = 0 to Ignore = 5.
/// </summary>
public enum SpriteRenderModeType
{
    AlphaBlend = 0,
    Additive = 1,
    Brightness = 2,
    GrayScale = 3,
    Multiply = 4,
    Ignore = 5,
    Max = 6
}
/// <summary>
/// CurrentHp is 0 and CriticalChance is 7. None comes last at 8, not at -1, and it is the only
/// member with no Description attribute.
/// </summary>
public enum StatusType
{
	[System.ComponentModel.Description("Status_HP")]
	CurrentHp,
	[System.ComponentModel.Description("Status_MaxHP")]
	MaxHp,
	[System.ComponentModel.Description("Status_ATK")]
	Attack,
	[System.ComponentModel.Description("Status_ATKSPD")]
	AttackSpeed,
	[System.ComponentModel.Description("Status_DEF")]
	Defense,
	[System.ComponentModel.Description("Status_Range")]
	Range,
	[System.ComponentModel.Description("Status_MOVSPD")]
	MovingSpeed,
	[System.ComponentModel.Description("Status_CriChance")]
	CriticalChance,
	None,
}
/// <summary>
/// Max works out to 1 here and to 9 in StoryAssetSpriteType, the count of the members before it in
/// each enum.
/// </summary>
public enum StoryAssetGroupType { StoryAll = 0, Max };
public enum StoryAssetSpriteType { Prologue, YG, GD, ED_0, ED_1, ED_2, ED_3, ED_4, ED_5, Max };
/// <summary>
/// None is the first member, so it takes the value 0, the default of this enum.
/// </summary>
[System.Serializable]
public enum StoryTellerType { None, Prologue, Chapter1ED, Chapter2ED, Chapter3ED, Chapter3NED }
/// <summary>
/// The implicit values are Close 0, Open 1, Clear 2 and ClearMisun 3.
/// </summary>
public enum StageOpenType
{
    Close,
    Open,
    Clear,
    ClearMisun 
};
/// <summary>
/// The implicit values run from Normal = 0 to Sub = 3. StageVariableType below reuses three of
/// these names, but its Sub is 2. A numeric cast between the two enums therefore maps StageType.Sub
/// (3) to no named member.
/// </summary>
public enum StageType
{
    Normal,					// 연출진행+일반 진행
    Boss,					// 연출진행+일반 진행
    Infinite,				// 무한 모드를 관리
    Sub,
};
/// <summary>
/// The values run from AreaSelect = 0 to NoData = 5, with Reserv_0 at 4.
/// </summary>
public enum StageSelectAreaType
{
	AreaSelect,
	YGArea,
	GDArea,
	NFArea,
	Reserv_0,
	NoData,
};
public enum StageVariableType { Normal, Infinite, Sub };
public enum TabSizeType { Large, Small }
/// <summary>
/// All values are explicit, from UnityEditor = 0 to 6, so their numbers stay the same if the order
/// is changed.
/// </summary>
public enum TargetPlatform
{
    UnityEditor = 0,
    IOS = 1,
    Android_Google = 2,
    Android_Tstore = 3,
    Android_Olleh = 4,
    Android_Uplus = 5,
    Android_Amazon = 6
}
/// <summary>
/// Each member's Description holds its pixel size as width x height text, for example "640x100" for
/// SIZE_640X100 = 1.
/// </summary>
public enum TapjoyDisplayAdSize
{
	[System.ComponentModel.Description("320x50")]
	SIZE_320X50	= 0,	
	[System.ComponentModel.Description("640x100")]
	SIZE_640X100	= 1,	
	[System.ComponentModel.Description("768x90")]
	SIZE_768X90	= 2		
}
public enum TitleType { StageDescription, SegmentDescription, StageClear };
/// <summary>
/// 진형
/// </summary>
public enum TopMiddleBottom : int		// Formation
{
	/// <summary>
	/// LeftTop is set to -1, so the implicit values that follow are LeftMiddle 0, LeftBottom 1,
	/// RightTop 2, RightMiddle 3, RightBottom 4 and RandomAppear 5.
	/// </summary>
	LeftTop	 = -1, LeftMiddle, LeftBottom, 
	RightTop, RightMiddle, RightBottom,
	RandomAppear
}
/// <summary>
/// The implicit values are Began 0, Move 1 and End 2.
/// </summary>
public enum TouchState { Began, Move, End }

/// <summary>
/// Implementers supply only FlickingComplete, a parameterless callback with no return value.
/// </summary>
public interface iFlickerListener
{
	void FlickingComplete();
}


/// <summary>
/// Each town-scene sprite enum starts with BG at 0, followed by its illustration entries from 1
/// upward.
/// </summary>
public enum TownSceneBarrackSpriteType
{
	BG
	,IllustAaron
};

public enum TownSceneForgeSpriteType
{
	BG
	,IllustGeorge
};

public enum TownSceneHallOfFameSpriteType
{
	BG
	,IllustEdel
};

/// <summary>
/// The pub enum is the only town-scene sprite enum here with two illustrations: IllustRobert is 1
/// and IllustSharon is 2.
/// </summary>
public enum TownScenePubSpriteType
{
	BG
	,IllustRobert
	,IllustSharon
};

/// <summary>
/// Max works out to 7, the number of asset groups listed before it.
/// </summary>
public enum TownSceneUIAssetGroupType
{
	TownSceneBarrackGroup = 0
	,TownSceneForgeGroup
	,TownSceneHallOfFameGroup
	,TownScenePubGroup
	,TownSceneBlackMarketGroup
	,TownSceneUIObjectsPointGroup
	,TownSceneUIObjectsNormalGroup
	,Max
};

/// <summary>
/// The values are implicit, in declaration order from Arrow_Short_Normal = 0. Inserting a member
/// shifts the number of every member after it.
/// </summary>
public enum TownSceneUIObjectNormalSpriteType
{
	Arrow_Short_Normal
	,Arrow_Short_Select
	,Arrow_Wide_Normal
	,Arrow_Wide_Select
	,ButtonBack_Normal
	,ButtonBack_Select
	,ButtonBlue_Normal
	,ButtonBlue_Select
	,ButtonPageBG
	,ButtonPageBGWide
	,ButtonRed_Normal
	,ButtonRed_Select
	,Frame_Outter_EdgeBL
	,Frame_Outter_EdgeBR
	,Frame_Outter_EdgeTL
	,Frame_Outter_EdgeTR
	,Frame_Outter_TopDeco
	,Icon_Atk
	,Icon_Cash_RandomBox
	,Icon_Cash_Sefirah0
	,Icon_Cash_Sefirah1
	,Icon_Cash_Sefirah2
	,Icon_Def
	,Icon_EventArrow
	,Icon_Gold
	,Icon_Hp
	,Icon_New
	,Icon_NewEvent
	,Icon_Sefirah
	,Icon_Trophy_Disable
	,Icon_Trophy_Enable
	,Icon_Trophy_Normal
	,Misc_DecoWing
	,Misc_HorBarDeco
	,Misc_HorBarUnderDetailName
	,Misc_HorBarUnderListName
	,SlotBG_Acc_00
	,SlotBG_Acc_01
	,SlotBG_Acc_02
	,SlotBG_Armor
	,SlotBG_Entry
	,SlotBG_ItemEmpty
	,SlotBG_Weapon
	,SlotFrame_ItemSkill
	,SlotFrame_Mercenary
	,SlotSelect_Achieve
	,SlotSelect_Entry
	,SlotSelect_ItemBlue
	,SlotSelect_ItemRed
	,Tab_Icon_Large_Bag_Disable
	,Tab_Icon_Large_Bag_Enable
	,Tab_Icon_Large_Mercenary_Disable
	,Tab_Icon_Large_Mercenary_Enable
	,Tab_Icon_Small_Acc_Disable
	,Tab_Icon_Small_Acc_Enable
	,Tab_Icon_Small_Armor_Disable
	,Tab_Icon_Small_Armor_Enable
	,Tab_Icon_Small_Sell_Disable
	,Tab_Icon_Small_Sell_Enable
	,Tab_Icon_Small_Weapon_Disable
	,Tab_Icon_Small_Weapon_Enable
	,TabDialog_Tab_TabLarge_Disable
	,TabDialog_Tab_TabLarge_Enable
	,TabDialog_Tab_TabSmall_Disable
	,TabDialog_Tab_TabSmall_Enable
};

/// <summary>
/// Numbering is implicit from Frame_Inner_EdgeBL = 0, so the order of the list fixes each value.
/// </summary>
public enum TownSceneUIObjectPointSpriteType
{
	Frame_Inner_EdgeBL
	,Frame_Inner_EdgeBR
	,Frame_Inner_EdgeTL
	,Frame_Inner_EdgeTR
	,Frame_Inner_LineHB
	,Frame_Inner_LineHT
	,Frame_Inner_LineVL
	,Frame_Inner_LineVR
	,Frame_Outter_JointL
	,Frame_Outter_JointR
	,Frame_Outter_LineEdgeBL
	,Frame_Outter_LineEdgeBR
	,Frame_Outter_LineEdgeTL
	,Frame_Outter_LineEdgeTR
	,Frame_Outter_LineHalf
	,Frame_Outter_LineHB
	,Frame_Outter_LineHT
	,Frame_Outter_LineVL
	,Frame_Outter_LineVR
	,Misc_White4x4
	,SubjectTitle_Large_C
	,SubjectTitle_Large_L
	,SubjectTitle_Large_R
	,TabDialog_Outter_DecoBG_EdgeL
	,TabDialog_Outter_DecoBG_EdgeR
	,TabDialog_Outter_DecoBG_Line
	,TabDialog_Outter_EdgeBL
	,TabDialog_Outter_EdgeBR
	,TabDialog_Outter_EdgeTL
	,TabDialog_Outter_EdgeTR
	,TabDialog_Outter_LineHB
	,TabDialog_Outter_LineHT
	,TabDialog_Outter_LineVL
	,TabDialog_Outter_LineVR
	,TabDialog_Tab_EdgeBL
	,TabDialog_Tab_EdgeBR
	,TabDialog_Tab_EdgeTL
	,TabDialog_Tab_EdgeTR
	,TabDialog_Tab_LineHB
	,TabDialog_Tab_LineHT
	,TabDialog_Tab_LineVL
	,TabDialog_Tab_LineVR
};

public enum TownSceneUnionSpriteType
{
	 BG
	,IllustHarry
};

/// <summary>
/// Noting is -1, so the implicit values run from SwordMaster = 0 to Knight_Shield_Craig = 11.
/// </summary>
public enum UseWPType
{
    Noting = -1,
    SwordMaster,
    Berserker,
    Wizard,
    Mage,
    Assassin,
    Knight,
    Knight_Shield,
    Archer_Bow1,
    Archer_BowM,
	Berserker_Ariana,
    Knight_Craig,
    Knight_Shield_Craig,
}

/// <summary>
/// Several members share the values 0 and 1. The cast (WpIndexAllBasic)0 therefore equals
/// Basic_Aaron, Basic_Knight and the other zero-valued names alike. Converting such a value back to
/// a name returns one of those aliases, and C# does not fix which one.
/// </summary>
public enum WpIndexAllBasic
{
    Basic_Aaron = 0
    ,Basic_Konrad = 1
    ,Basic_Knight = 0
    ,Basic_Olga = 0
    ,Basic_Hilda = 1
    ,Basic_Landora = 0
    ,Basic_Angela = 1
    ,Basic_Lisianthus = 0
    ,Basic_Azra = 1
    ,Basic_Berserker = 0
    ,Basic_Axmed = 0
    ,Basic_Emily = 1
};
