/*
 * Loads the skill data for mercenaries and enemies once from a prefab and lets callers look up one
 * entry by SkillId. The first read of instance calls CreateSingleInstance, which instantiates the
 * prefab, takes the pool held by its SkillDataCollection component, destroys the temporary object
 * and runs InitData on that pool. InitData calls Init on every serialized field, giving the
 * passive-skill fields their SkillId and an index, and then calls AddData, which sorts the fields
 * into a mercenary list and an enemy list. GetSkillData then searches only the list chosen by its
 * isEnemy flag.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Serializable so Unity can store the pool inside the SkillDataCollection component on the prefab.
/// The values in every field below come from that serialized prefab data, not from code in this
/// class.
/// </summary>
[System.Serializable]
public sealed class SkillDataPool
{
    /// <summary>
    /// Stays null until CreateSingleInstance runs. After that, nothing in this class assigns it
    /// again.
    /// </summary>
    private static SkillDataPool _instance;

    /// <summary>
    /// Loads the pool lazily. The first read pays for a Resources.Load, an Instantiate and a full
    /// InitData pass. Later reads return the stored reference. A caller can call
    /// CreateSingleInstance earlier to move that cost out of the first lookup.
    /// </summary>
    public static SkillDataPool instance
    {
        get
        {
            if (_instance == null)
            {
                CreateSingleInstance();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Fields from _A000 through _P015 go into the mercenary list in AddData. The fields in this
    /// group have distinct data types and are initialized with Init() taking no arguments.
    /// </summary>
    [SerializeField] private VulcanData _A000_Vulcan;
    [SerializeField] private FalconsClawData _A001_FalconsClaw;
    [SerializeField] private SpiritSwordData _A002_SpiritSword;
    [SerializeField] private EarthquakeData _A003_Earthquake;
    [SerializeField] private HeroicDeterminationData _A004_HeroicDetermination;
    [SerializeField] private GodOfDestructionData _A005_GodOfDestruction;

    [SerializeField] private ThunderShieldData _A020_ThunderShield;
    [SerializeField] private InvincibleDefenseData _A021_InvincibleDefense;
    [SerializeField] private ScreamOfGroundData _A022_ScreamOfGround;
    [SerializeField] private CombatReadinessData _A023_CombatReadiness;
    [SerializeField] private BattleFormationData _A024_BattleFormation;
    [SerializeField] private GodOfDefenseData _A025_GodOfDefense;

    [SerializeField] private ConcentratedMindData _A040_ConcentratedMind;
    [SerializeField] private IdentifiedWeaknessData _A041_IdentifiedWeakness;
    [SerializeField] private CobraVenomData _A042_CobraVenom;
    [SerializeField] private FlameArrowData _A043_FlameArrow;
    [SerializeField] private FireShockData _A044_FireShock;
    [SerializeField] private RuinArrowData _A045_RuinArrow;

    /// <summary>
    /// This group has seven entries (A060 to A066), while the other A groups have six. Every one of
    /// them is still initialized in InitData and added in AddData.
    /// </summary>
    [SerializeField] private SpiritOfHealingData _A060_SpiritOfHealing;
    [SerializeField] private HealWindData _A061_HealWind;
    [SerializeField] private LimboTimeData _A062_LimboTime;
    [SerializeField] private HolyShieldData _A063_HolyShield;
    [SerializeField] private HolyLightData _A064_HolyLight;
    [SerializeField] private GodBlessingData _A065_GodBlessing;
    [SerializeField] private AreaZeroData _A066_AreaZero;

    [SerializeField] private SefirahOfSoulData _A080_SefirahOfSoul;
    [SerializeField] private BladeStormData _A081_BladeStorm;
    [SerializeField] private HeavensWrathData _A082_HeavensWrath;
    [SerializeField] private PhoenixData _A083_Phoenix;
    [SerializeField] private HellFlameData _A084_HellFlame;
    [SerializeField] private DarkContractData _A085_DarkContract;

    [SerializeField] private BerserkingData _A100_Berserking;
    [SerializeField] private DragonDanceData _A101_DragonDance;
    [SerializeField] private SpreadFearData _A102_SpreadFear;
    [SerializeField] private BloodyMadnessData _A103_BloodyMadness;
    [SerializeField] private MadSlayerData _A104_MadSlayer;
    [SerializeField] private NightOfFrenzyData _A105_NightOfFrenzy;

    [SerializeField] private MidnightRaidData _A120_MidnightRaid;
    [SerializeField] private AuraOfDeathData _A121_AuraOfDeath;
    [SerializeField] private DeathThroesData _A122_DeathThroes;
    [SerializeField] private InvisibleSwordData _A123_InvisibleSword;
    [SerializeField] private DepredationData _A124_Depredation;
    [SerializeField] private GodOfDeathData _A125_GodOfDeath;

    /// <summary>
    /// All sixteen of these fields share the type BasePassiveSkillData, so the type alone does not
    /// separate them. InitData passes each one its SkillId and its position in the sequence, 0 to
    /// 15.
    /// </summary>
    [SerializeField] private BasePassiveSkillData _P000_GnomishProtection;
    [SerializeField] private BasePassiveSkillData _P001_AuraOfHero;
    [SerializeField] private BasePassiveSkillData _P002_LightOfCourage;
    [SerializeField] private BasePassiveSkillData _P003_AresProtection;
    [SerializeField] private BasePassiveSkillData _P004_SpeedAttack;
    [SerializeField] private BasePassiveSkillData _P005_OutlawAttack;
    [SerializeField] private BasePassiveSkillData _P006_FindWeakness;
    [SerializeField] private BasePassiveSkillData _P007_ThrustHome;
    [SerializeField] private BasePassiveSkillData _P008_WhispersOfHealing;
    [SerializeField] private BasePassiveSkillData _P009_IronBody;
    [SerializeField] private BasePassiveSkillData _P010_ImmortalTroop;
    [SerializeField] private BasePassiveSkillData _P011_DelightOfPain;
    [SerializeField] private BasePassiveSkillData _P012_SkillTraining;
    [SerializeField] private BasePassiveSkillData _P013_PreciseSkill;
    [SerializeField] private BasePassiveSkillData _P014_ExcellentSkill;
    [SerializeField] private BasePassiveSkillData _P015_SkillMaster;

    /// <summary>
    /// Fields from here to the end of the class go into the enemy list. GetSkillData searches that
    /// list only when isEnemy is true.
    /// </summary>
    [SerializeField] private OrcHeroBuffSkillData _OrcHeroBuff;
    [SerializeField] private OrcHeroDashSkillData _OrcHeroDash;
    [SerializeField] private OrcHeroJumpSkillData _OrcHeroJump;
    [SerializeField] private OrcHeroCallSkillData _orcHeroCall;

    [SerializeField] private BombGoblinStunBombData _bombGoblinStunBomb;
    [SerializeField] private BombGoblinNormalBombData _bombGoblinNormalBomb;
    [SerializeField] private BombGoblinRandomBombData _bombGoblinRandomBomb;
    [SerializeField] private BombGoblinSelfBombData _bombGoblinSelfBomb;
    [SerializeField] private BombGoblinRandomDelayBombData _bombGoblinRandomDelayBomb;
    [SerializeField] private BombGoblinTwoBombData _bombGoblinTwoBomb;
    [SerializeField] private BombGoblinBuffData _bombGoblinBuff;

    [SerializeField] private OrcHeroWizardPoisonBallData _orcHeroWizardPoisonBall;
    [SerializeField] private OrcHeroWizardExplosionData _orcHeroWizardExplosion;
    [SerializeField] private OrcHeroWizardCallData _orcHeroWizardCall;
    [SerializeField] private OrcHeroWizardKnockBackData _orcHeroWizardKnockBack;
    [SerializeField] private OrcHeroWizardRoundStunData _orcHeroWizardRoundStun;
    [SerializeField] private OrcHeroWizardPoisonFieldData _orcHeroWizardPoisonField;

    /// <summary>
    /// These fields reuse the data types of _A105, _A103, _A101 and _A102 but sit in the enemy
    /// list. A lookup with isEnemy true can therefore only reach these fields, never the mercenary
    /// A fields, even if their skillId values are equal.
    /// </summary>
    [SerializeField] private NightOfFrenzyData _arianaBossNightOfFrenzy;
    [SerializeField] private BloodyMadnessData _arianaBossBloodyMadness;
    [SerializeField] private DragonDanceData _arianaBossDragonDance;
    [SerializeField] private SpreadFearData _arianaBossSpreadFear;

    [SerializeField] private TrollHeroThreeAttackData _trollHeroThreeAttack;
    [SerializeField] private TrollHeroPullAttackData _trollHeroPullAttack;
    [SerializeField] private TrollHeroSpinAttackData _trollHeroSpinAttack;
    [SerializeField] private TrollHeroCallData _trollHeroCall;
    [SerializeField] private TrollHeroBuffData _trollHeroBuff;

    [SerializeField] private StoneGolemStunAttackData _stoneGolemStunAttack;
    /// <summary>
    /// The field name and its type name are spelled differently. Both are used as they stand in
    /// InitData and AddData.
    /// </summary>
    [SerializeField] private StoneGolemLazerData _stoneGolemLaser;
    [SerializeField] private StoneGolemRoundShockData _stoneGolemRoundShock;
    [SerializeField] private StoneGolemEarthquakeData _stoneGolemEarthquake;
    [SerializeField] private StoneGolemSpinData _stoneGolemSpin;
    [SerializeField] private StoneGolemBuffData _stoneGolemBuff;
    [SerializeField] private StoneGolemJumpData _stoneGolemJump;

    /// <summary>
    /// Same pattern as the ariana fields: these share types with _A121, _A122 and _A120 but are
    /// searched only through the enemy list.
    /// </summary>
    [SerializeField] private AuraOfDeathData _assassinBossAuraOfDeath;
    [SerializeField] private DeathThroesData _assassinBossDeathThroes;
    [SerializeField] private MidnightRaidData _assassinBossMidnightRaid;

    [SerializeField] private SkeletonHeroSwordSpinData _skeletonSwordSpin;
    [SerializeField] private SkeletonHeroJumpData _skeletonJump;
    [SerializeField] private SkeletonHeroSwordArrowData _skeletonSwordArrow;
    [SerializeField] private SkeletonHeroCallData _skeletonCall;
    [SerializeField] private SkeletonHeroBuffData _skeletonBuff;
    
    [SerializeField] private OculusPullingData _oculusPulling;
    [SerializeField] private OculusRoundExplosion1Data _oculusRoundExplosion1;
    [SerializeField] private OculusRoundExplosion2Data _oculusRoundExplosion2;
    [SerializeField] private OculusLineExplosionData _oculusLineExplosion;
    [SerializeField] private OculusMagicBallData _oculusMagicBall;
    [SerializeField] private OculusMeteorData _oculusMeteorData;
    [SerializeField] private OculusCallData _oculusCallData;
    [SerializeField] private OculusBuffData _oculusBuffData;

    [SerializeField] private InannaSummonBombData _inannaSummonBombData;
    [SerializeField] private InannaSwordAttackData _inannaSwordAttackData;
    [SerializeField] private InannaPushLineData _inannaPushLineData;
    [SerializeField] private InannaDarkFieldData _inannaDarkFieldData;
    [SerializeField] private InannaDarkShieldData _inannaDarkShieldData;
    [SerializeField] private InannaTargetBoomData _inannaTargetBoomData;
    [SerializeField] private InannaPatternBoomData _inannaPatternBoomData;
    [SerializeField] private InannaAllStunData _inannaAllStunData;
    [SerializeField] private InannaOneKillData _inannaOneKillData;
    [SerializeField] private InannaSummonData _inannaSummonData;

    /// <summary>
    /// These six fields form the last group of enemy entries before the two enemy passives. Like
    /// the boss groups, each is initialized and listed individually.
    /// </summary>
    [SerializeField] private OrcMageHealingData _orcMageHealing;

    [SerializeField] private SkeletonKnightForcedTargetData _skeletonKnightForcedTarget;
    [SerializeField] private SkeletonArcherPoisonArrowData _skeletonArcherPoisonArrow;
    [SerializeField] private SkeletonMageHealingData _skeletonMageHealing;
    [SerializeField] private SkeletonWizardTeleportData _skeletonWizardTeleport;
    [SerializeField] private SkeletonWizardSummonData _skeletonWizardSummon;

    /// <summary>
    /// Two enemy passives of the shared passive type. InitData gives both of them index 0, apart
    /// from the 0 to 15 sequence of the mercenary passives.
    /// </summary>
    [SerializeField] private BasePassiveSkillData _P_OrcArcherSlowAttacking;
    [SerializeField] private BasePassiveSkillData _P_TrollArcherSlowAttacking;

    /// <summary>
    /// Both lists are filled only by AddData. Once CreateSingleInstance has finished, the mercenary
    /// list holds 59 entries (43 A fields and 16 P fields) and the enemy list holds 67. Until
    /// AddData runs, GetSkillData finds nothing and returns null.
    /// </summary>
    private List<BaseSkillData> _mercenarySkillDataList = new List<BaseSkillData>();
    private List<BaseSkillData> _enemySkillDataList = new List<BaseSkillData>();

    /// <summary>
    /// Does a linear scan of one list, so its cost grows with the list size. Example:
    /// GetSkillData(SkillId.A000_Vulcan, true) searches only the enemy list. It returns null unless
    /// some enemy entry carries that id, because _A000_Vulcan is only in the mercenary list.
    /// </summary>
    public BaseSkillData GetSkillData(SkillId skillId, bool isEnemy)
    {
        // Returns before searching. Without this check, any entry whose skillId happened to be
        // None would match.
        if (skillId == SkillId.None)
        {
            return null;
        }

        // Defaults to the mercenary list. The flag below swaps in the enemy list, and the other
        // list is never consulted as a fallback.
        List<BaseSkillData> dataListTmp = _mercenarySkillDataList;

        if (isEnemy)
        {
            dataListTmp = _enemySkillDataList;
        }

        // Stays null when no entry in the chosen list matches, and that null is returned to the
        // caller.
        BaseSkillData b = null;
        foreach (var d in dataListTmp)
        {
            // Entries are checked in the order AddData added them, and the loop stops at the first
            // match. If two entries share a skillId, the later one can never be returned.
            if (skillId == d.skillId)
            {
                b = d;
                break;
            }
        }

        return b;
    }

    /// <summary>
    /// Public and guarded, so calling it again after the pool exists does nothing. It can be called
    /// ahead of time to preload the data.
    /// </summary>
    public static void CreateSingleInstance()
    {
        if (_instance == null)
        {
            // A path relative to a Resources folder, written without a file extension, which is
            // the form Resources.Load expects.
            string loadSkillDataFile = "GameData/Characters/SkillData";
            // 로컬 Prefab 가져와서 새로 생성
            GameObject loadDataObject = (GameObject)Object.Instantiate(Resources.Load(loadSkillDataFile) as GameObject, Vector3.zero, Quaternion.identity);
            // Reads the pool out of the instantiated copy's SkillDataCollection component. If the
            // prefab lacks that component, GetComponent returns null and this line throws before
            // _instance is assigned.
            _instance = loadDataObject.GetComponent<SkillDataCollection>().skillDataPool;
            // Only the temporary GameObject is destroyed; _instance keeps the reference it already
            // read. SkillDataPool is a plain class, not a UnityEngine.Object, so destroying the
            // GameObject does not make that reference compare equal to null.
            GameObject.Destroy(loadDataObject);
            // _instance is assigned before InitData runs. If any Init call read
            // SkillDataPool.instance, it would get this same object instead of starting a second
            // load. GetSkillData depends on this call having filled the lists.
            _instance.InitData();
        }
    }

    /// <summary>
    /// Private and called only from CreateSingleInstance, so it runs once per pool. Each field must
    /// be initialized before AddData places it in a list. A field that is null in the serialized
    /// data would throw here and stop every later Init call.
    /// </summary>
    void InitData()
    {
        _A000_Vulcan.Init();
        _A001_FalconsClaw.Init();
        _A002_SpiritSword.Init();
        _A003_Earthquake.Init();
        _A004_HeroicDetermination.Init();
        _A005_GodOfDestruction.Init();

        _A020_ThunderShield.Init();
        _A021_InvincibleDefense.Init();
        _A022_ScreamOfGround.Init();
        _A023_CombatReadiness.Init();
        _A024_BattleFormation.Init();
        _A025_GodOfDefense.Init();

        _A040_ConcentratedMind.Init();
        _A041_IdentifiedWeakness.Init();
        _A042_CobraVenom.Init();
        _A043_FlameArrow.Init();
        _A044_FireShock.Init();
        _A045_RuinArrow.Init();

        _A060_SpiritOfHealing.Init();
        _A061_HealWind.Init();
        _A062_LimboTime.Init();
        _A063_HolyShield.Init();
        _A064_HolyLight.Init();
        _A065_GodBlessing.Init();
        _A066_AreaZero.Init();

        _A080_SefirahOfSoul.Init();
        _A081_BladeStorm.Init();
        _A082_HeavensWrath.Init();
        _A083_Phoenix.Init();
        _A084_HellFlame.Init();
        _A085_DarkContract.Init();

        _A100_Berserking.Init();
        _A101_DragonDance.Init();
        _A102_SpreadFear.Init();
        _A103_BloodyMadness.Init();
        _A104_MadSlayer.Init();
        _A105_NightOfFrenzy.Init();

        _A120_MidnightRaid.Init();
        _A121_AuraOfDeath.Init();
        _A122_DeathThroes.Init();
        _A123_InvisibleSword.Init();
        _A124_Depredation.Init();
        _A125_GodOfDeath.Init();

        // A running counter for the mercenary passives. With post-increment, _P000 receives 0 and
        // _P015 receives 15, and i is left at 16 and not used again.
        int i = 0;
        // The SkillId is passed in explicitly because all passive fields share one type and cannot
        // be told apart by their class.
        _P000_GnomishProtection.Init(SkillId.P000_GnomishProtection, i++);
        _P001_AuraOfHero.Init(SkillId.P001_AuraOfHero, i++);
        _P002_LightOfCourage.Init(SkillId.P002_LightOfCourage, i++);
        _P003_AresProtection.Init(SkillId.P003_AresProtection, i++);
        _P004_SpeedAttack.Init(SkillId.P004_SpeedAttack, i++);
        _P005_OutlawAttack.Init(SkillId.P005_OutlawAttack, i++);
        _P006_FindWeakness.Init(SkillId.P006_FindWeakness, i++);
        _P007_ThrustHome.Init(SkillId.P007_ThrustHome, i++);
        _P008_WhispersOfHealing.Init(SkillId.P008_WhispersOfHealing, i++);
        _P009_IronBody.Init(SkillId.P009_IronBody, i++);
        _P010_ImmortalTroop.Init(SkillId.P010_ImmortalTroop, i++);
        _P011_DelightOfPain.Init(SkillId.P011_DelightOfPain, i++);
        _P012_SkillTraining.Init(SkillId.P012_SkillTraining, i++);
        _P013_PreciseSkill.Init(SkillId.P013_PreciseSkill, i++);
        _P014_ExcellentSkill.Init(SkillId.P014_ExcellentSkill, i++);
        _P015_SkillMaster.Init(SkillId.P015_SkillMaster, i++);

        // From here on, the enemy data is initialized in the same group order that AddData uses
        // when it fills the enemy list.
        _OrcHeroBuff.Init();
        _OrcHeroDash.Init();
        _OrcHeroJump.Init();
        _orcHeroCall.Init();
        
        _bombGoblinStunBomb.Init();
        _bombGoblinNormalBomb.Init();
        _bombGoblinRandomBomb.Init();
        _bombGoblinSelfBomb.Init();
        _bombGoblinRandomDelayBomb.Init();
        _bombGoblinTwoBomb.Init();
        _bombGoblinBuff.Init();
        
        _orcHeroWizardPoisonBall.Init();
        _orcHeroWizardExplosion.Init();
        _orcHeroWizardCall.Init();
        _orcHeroWizardKnockBack.Init();
        _orcHeroWizardRoundStun.Init();
        _orcHeroWizardPoisonField.Init();
        
        _arianaBossNightOfFrenzy.Init();
        _arianaBossBloodyMadness.Init();
        _arianaBossDragonDance.Init();
        _arianaBossSpreadFear.Init();
        
        _trollHeroThreeAttack.Init();
        _trollHeroPullAttack.Init();
        _trollHeroSpinAttack.Init();
        _trollHeroCall.Init();
        _trollHeroBuff.Init();
        
        _stoneGolemStunAttack.Init();
        _stoneGolemLaser.Init();
        _stoneGolemRoundShock.Init();
        _stoneGolemEarthquake.Init();
        _stoneGolemSpin.Init();
        _stoneGolemBuff.Init();
        _stoneGolemJump.Init();
        
        _assassinBossAuraOfDeath.Init();
        _assassinBossDeathThroes.Init();
        _assassinBossMidnightRaid.Init();

        _skeletonSwordSpin.Init();
        _skeletonJump.Init();
        _skeletonSwordArrow.Init();
        _skeletonCall.Init();
        _skeletonBuff.Init();

        _oculusPulling.Init();
        _oculusRoundExplosion1.Init();
        _oculusRoundExplosion2.Init();
        _oculusLineExplosion.Init();
        _oculusMagicBall.Init();
        _oculusMeteorData.Init();
        _oculusCallData.Init();
        _oculusBuffData.Init();
        
        _inannaSummonBombData.Init();
        _inannaSwordAttackData.Init();
        _inannaPushLineData.Init();
        _inannaDarkFieldData.Init();
        _inannaDarkShieldData.Init();
        _inannaTargetBoomData.Init();
        _inannaPatternBoomData.Init();
        _inannaAllStunData.Init();
        _inannaOneKillData.Init();
        _inannaSummonData.Init();

        _orcMageHealing.Init();
        _skeletonKnightForcedTarget.Init();
        _skeletonArcherPoisonArrow.Init();
        _skeletonMageHealing.Init();
        _skeletonWizardTeleport.Init();
        _skeletonWizardSummon.Init();
        
        // Both enemy passives get index 0 rather than continuing the mercenary counter. The
        // SkillId member names are used exactly as the enum spells them.
        _P_OrcArcherSlowAttacking.Init(SkillId.P_OrcArcherSlowAttaking, 0);
        _P_TrollArcherSlowAttacking.Init(SkillId.P_TrollArcherSlowAttaking, 0);

        // Called last so that both lists contain only objects whose Init has already run.
        AddData();
    }

    /// <summary>
    /// Order within each list decides which entry wins when ids are duplicated. A new skill must be
    /// declared as a field, initialized in InitData and added here, or GetSkillData will never
    /// return it.
    /// </summary>
    void AddData()
    {
        // Forty-three active-skill fields (A000 to A125) are added first, followed by the sixteen
        // passives, for 59 mercenary entries.
        _mercenarySkillDataList.Add(_A000_Vulcan);
        _mercenarySkillDataList.Add(_A001_FalconsClaw);
        _mercenarySkillDataList.Add(_A002_SpiritSword);
        _mercenarySkillDataList.Add(_A003_Earthquake);
        _mercenarySkillDataList.Add(_A004_HeroicDetermination);
        _mercenarySkillDataList.Add(_A005_GodOfDestruction);
        _mercenarySkillDataList.Add(_A020_ThunderShield);
        _mercenarySkillDataList.Add(_A021_InvincibleDefense);
        _mercenarySkillDataList.Add(_A022_ScreamOfGround);
        _mercenarySkillDataList.Add(_A023_CombatReadiness);
        _mercenarySkillDataList.Add(_A024_BattleFormation);
        _mercenarySkillDataList.Add(_A025_GodOfDefense);
        _mercenarySkillDataList.Add(_A040_ConcentratedMind);
        _mercenarySkillDataList.Add(_A041_IdentifiedWeakness);
        _mercenarySkillDataList.Add(_A042_CobraVenom);
        _mercenarySkillDataList.Add(_A043_FlameArrow);
        _mercenarySkillDataList.Add(_A044_FireShock);
        _mercenarySkillDataList.Add(_A045_RuinArrow);
        _mercenarySkillDataList.Add(_A060_SpiritOfHealing);
        _mercenarySkillDataList.Add(_A061_HealWind);
        _mercenarySkillDataList.Add(_A062_LimboTime);
        _mercenarySkillDataList.Add(_A063_HolyShield);
        _mercenarySkillDataList.Add(_A064_HolyLight);
        _mercenarySkillDataList.Add(_A065_GodBlessing);
        _mercenarySkillDataList.Add(_A066_AreaZero);
        _mercenarySkillDataList.Add(_A080_SefirahOfSoul);
        _mercenarySkillDataList.Add(_A081_BladeStorm);
        _mercenarySkillDataList.Add(_A082_HeavensWrath);
        _mercenarySkillDataList.Add(_A083_Phoenix);
        _mercenarySkillDataList.Add(_A084_HellFlame);
        _mercenarySkillDataList.Add(_A085_DarkContract);
        _mercenarySkillDataList.Add(_A100_Berserking);
        _mercenarySkillDataList.Add(_A101_DragonDance);
        _mercenarySkillDataList.Add(_A102_SpreadFear);
        _mercenarySkillDataList.Add(_A103_BloodyMadness);
        _mercenarySkillDataList.Add(_A104_MadSlayer);
        _mercenarySkillDataList.Add(_A105_NightOfFrenzy);
        _mercenarySkillDataList.Add(_A120_MidnightRaid);
        _mercenarySkillDataList.Add(_A121_AuraOfDeath);
        _mercenarySkillDataList.Add(_A122_DeathThroes);
        _mercenarySkillDataList.Add(_A123_InvisibleSword);
        _mercenarySkillDataList.Add(_A124_Depredation);
        _mercenarySkillDataList.Add(_A125_GodOfDeath);
        // The passives follow the A fields, so an A field with the same skillId would be found
        // before any passive.
        _mercenarySkillDataList.Add(_P000_GnomishProtection);
        _mercenarySkillDataList.Add(_P001_AuraOfHero);
        _mercenarySkillDataList.Add(_P002_LightOfCourage);
        _mercenarySkillDataList.Add(_P003_AresProtection);
        _mercenarySkillDataList.Add(_P004_SpeedAttack);
        _mercenarySkillDataList.Add(_P005_OutlawAttack);
        _mercenarySkillDataList.Add(_P006_FindWeakness);
        _mercenarySkillDataList.Add(_P007_ThrustHome);
        _mercenarySkillDataList.Add(_P008_WhispersOfHealing);
        _mercenarySkillDataList.Add(_P009_IronBody);
        _mercenarySkillDataList.Add(_P010_ImmortalTroop);
        _mercenarySkillDataList.Add(_P011_DelightOfPain);
        _mercenarySkillDataList.Add(_P012_SkillTraining);
        _mercenarySkillDataList.Add(_P013_PreciseSkill);
        _mercenarySkillDataList.Add(_P014_ExcellentSkill);
        _mercenarySkillDataList.Add(_P015_SkillMaster);

        // The enemy list begins with the orc hero group. From here on, its order matches the field
        // declarations and the InitData order.
        _enemySkillDataList.Add(_OrcHeroBuff);
        _enemySkillDataList.Add(_OrcHeroDash);
        _enemySkillDataList.Add(_OrcHeroJump);
        _enemySkillDataList.Add(_orcHeroCall);
        
        _enemySkillDataList.Add(_bombGoblinStunBomb);
        _enemySkillDataList.Add(_bombGoblinNormalBomb);
        _enemySkillDataList.Add(_bombGoblinRandomBomb);
        _enemySkillDataList.Add(_bombGoblinSelfBomb);
        _enemySkillDataList.Add(_bombGoblinRandomDelayBomb);
        _enemySkillDataList.Add(_bombGoblinTwoBomb);
        _enemySkillDataList.Add(_bombGoblinBuff);
        
        _enemySkillDataList.Add(_orcHeroWizardPoisonBall);
        _enemySkillDataList.Add(_orcHeroWizardExplosion);
        _enemySkillDataList.Add(_orcHeroWizardCall);
        _enemySkillDataList.Add(_orcHeroWizardKnockBack);
        _enemySkillDataList.Add(_orcHeroWizardRoundStun);
        _enemySkillDataList.Add(_orcHeroWizardPoisonField);
        
        // These boss entries are what an enemy lookup returns for their ids. The mercenary fields
        // of the same types are never searched when isEnemy is true.
        _enemySkillDataList.Add(_arianaBossNightOfFrenzy);
        _enemySkillDataList.Add(_arianaBossBloodyMadness);
        _enemySkillDataList.Add(_arianaBossDragonDance);
        _enemySkillDataList.Add(_arianaBossSpreadFear);

        _enemySkillDataList.Add(_trollHeroThreeAttack);
        _enemySkillDataList.Add(_trollHeroPullAttack);
        _enemySkillDataList.Add(_trollHeroSpinAttack);
        _enemySkillDataList.Add(_trollHeroCall);
        _enemySkillDataList.Add(_trollHeroBuff);
        
        _enemySkillDataList.Add(_stoneGolemStunAttack);
        _enemySkillDataList.Add(_stoneGolemLaser);
        _enemySkillDataList.Add(_stoneGolemRoundShock);
        _enemySkillDataList.Add(_stoneGolemEarthquake);
        _enemySkillDataList.Add(_stoneGolemSpin);
        _enemySkillDataList.Add(_stoneGolemBuff);
        _enemySkillDataList.Add(_stoneGolemJump);
        
        // The assassin boss entries likewise shadow their mercenary counterparts for enemy lookups
        // only.
        _enemySkillDataList.Add(_assassinBossAuraOfDeath);
        _enemySkillDataList.Add(_assassinBossDeathThroes);
        _enemySkillDataList.Add(_assassinBossMidnightRaid);

        _enemySkillDataList.Add(_skeletonSwordSpin);
        _enemySkillDataList.Add(_skeletonJump);
        _enemySkillDataList.Add(_skeletonSwordArrow);
        _enemySkillDataList.Add(_skeletonCall);
        _enemySkillDataList.Add(_skeletonBuff);

        _enemySkillDataList.Add(_oculusPulling);
        _enemySkillDataList.Add(_oculusRoundExplosion1);
        _enemySkillDataList.Add(_oculusRoundExplosion2);
        _enemySkillDataList.Add(_oculusLineExplosion);
        _enemySkillDataList.Add(_oculusMagicBall);
        _enemySkillDataList.Add(_oculusMeteorData);
        _enemySkillDataList.Add(_oculusCallData);
        _enemySkillDataList.Add(_oculusBuffData);

        _enemySkillDataList.Add(_inannaSummonBombData);
        _enemySkillDataList.Add(_inannaSwordAttackData);
        _enemySkillDataList.Add(_inannaPushLineData);
        _enemySkillDataList.Add(_inannaDarkFieldData);
        _enemySkillDataList.Add(_inannaDarkShieldData);
        _enemySkillDataList.Add(_inannaTargetBoomData);
        _enemySkillDataList.Add(_inannaPatternBoomData);
        _enemySkillDataList.Add(_inannaAllStunData);
        _enemySkillDataList.Add(_inannaOneKillData);
        _enemySkillDataList.Add(_inannaSummonData);

        _enemySkillDataList.Add(_orcMageHealing);
        _enemySkillDataList.Add(_skeletonKnightForcedTarget);
        _enemySkillDataList.Add(_skeletonArcherPoisonArrow);
        _enemySkillDataList.Add(_skeletonMageHealing);
        _enemySkillDataList.Add(_skeletonWizardTeleport);
        _enemySkillDataList.Add(_skeletonWizardSummon);
        
        // The two enemy passives come last, bringing the enemy list to 67 entries.
        _enemySkillDataList.Add(_P_OrcArcherSlowAttacking);
        _enemySkillDataList.Add(_P_TrollArcherSlowAttacking);
    }
}
