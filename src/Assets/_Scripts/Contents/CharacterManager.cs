/*
 * Builds and places the battle's characters from stage data: mercenaries from slot or profile
 * entry data, scripted characters for the direction sequence, and a per-type pool of enemy
 * instances sized from the stage's segments. SetStageData must run before any Load or lineup
 * method, because they read the arrays and field sizes it stores. Enemies are created once,
 * deactivated and kept in _enemyPool under their GetEnemyPoolIndex key. PutEnemyReal hands out the
 * first instance whose busy flag is clear, and the corpse recall coroutines clear that flag again
 * once the body has faded. PrepareLineUp borrows pooled instances to show a preview line, and
 * HideEnemyLineUp gives them back. As behavior listener, the class switches AI on when an enemy
 * finishes its entry move or its appear action.
 */
using EasyMotion2D;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SpriteRenderer = EasyMotion2D.SpriteRenderer;
using Sprite = EasyMotion2D.Sprite;

public class CharacterManager : MonoBehaviour, IBehaviorModuleListener
{
    private StageManager _stageManager;
    private CameraUtil   _cameraUtil;
    private Transform    _battleField;

    private Color           _characterColor;
    private StageDataCopy   _stageData;
    private DRCharcterData[]     _directCharacterData;
    private List<MonsterSetting> _monsterSettings;

    private float _screenWidth;
    private float _fieldWidth;
    private float _fieldHeightMin;
    private float _fieldHeightMax;

    private int _maxNumOfSameTypeEnemyAtLineup;

    /// <summary>
    /// Number of pooled instances per pool key that CheckCharactersInDirection created for the
    /// direction sequence; PrepareLineUp subtracts these from the pool size so direction enemies
    /// are not counted as free lineup stock.
    /// </summary>
    private Dictionary<int, int> _directionEnemyLoadCounter;
    /// <summary>
    /// Per pool key, the largest count of one enemy type in any single wave, filled by
    /// CheckEnemiesInSegments; LoadSegmentEnemies creates this many instances of each type.
    /// </summary>
    private Dictionary<int, int> _segmentEnemyLoadCounter;

    /// <summary>
    /// Key is GetEnemyPoolIndex of the enemy type; each entry holds a transform, its controller and
    /// a busy flag. Instances are never removed during play, only marked busy or free, and their
    /// GameObject name holds the numeric enemy type so the recall code can find their key again.
    /// </summary>
    private Dictionary<int, List<EnemyReusable>> _enemyPool;
    /// <summary>
    /// Counts every enemy phase across all segments, repeats included, and Stone_Golem and Oculus
    /// too because the count happens before they are skipped; PrepareLineUp caps it at 20 when
    /// sizing the preview.
    /// </summary>
    private int _totalEnemyCount;

    /// <summary>
    /// Instances borrowed by PrepareLineUp, kept so HideEnemyLineUp can return each one to the
    /// pool.
    /// </summary>
    private List<Transform> _lineUpEnemies;

    // Message
    private void OnDestroy()
    {
        // Unity calls OnDestroy when the component or its GameObject is destroyed, so the stage
        // data and pool entries are released even without an explicit call.
        ReleaseSelf();
    }

    // Public

    public void ReleaseSelf()
    {
        // Scene references are only dropped, not destroyed; ReleaseSelf is only called on the data
        // objects this class holds.
        _stageManager    = null;
        _cameraUtil      = null;
        _battleField   = null;

        if(_stageData != null)
        {
            _stageData.ReleaseSelf();
            _stageData = null;
        }

        if(_directCharacterData != null)
        {
            for(int i = 0, count = _directCharacterData.Length; i < count; i++)
            {
                if(_directCharacterData[i] != null)
                {
                    _directCharacterData[i].ReleaseSelf();
                    _directCharacterData[i] = null;
                }
            }
            _directCharacterData = null;
        }

        if(_monsterSettings != null)
        {
            for(int i = 0, count = _monsterSettings.Count; i < count; i++)
            {
                if(_monsterSettings[i] != null)
                {
                    _monsterSettings[i].ReleaseSelf();
                    _monsterSettings[i] = null;
                }
            }
            _monsterSettings = null;
        }

        if (_directionEnemyLoadCounter != null)
        {
            _directionEnemyLoadCounter.Clear();
            _directionEnemyLoadCounter = null;
        }

        if (_segmentEnemyLoadCounter != null)
        {
            _segmentEnemyLoadCounter.Clear();
            _segmentEnemyLoadCounter = null;
        }

        // Each pooled entry gets its own ReleaseSelf before the dictionary is cleared; the enemy
        // GameObjects are not destroyed here.
        if (_enemyPool!= null)
        {
            foreach (KeyValuePair<int, List<EnemyReusable>> pair in _enemyPool)
            {
                List<EnemyReusable> list = pair.Value;
                if (list != null)
                {
                    for (int i = 0, count = list.Count; i < count; i++)
                    {
                        if (list[i] != null)
                        {
                            list[i].ReleaseSelf();
                            list[i] = null;
                        }
                    }
                    list = null;
                }
            }

            _enemyPool.Clear();
            _enemyPool = null;
        }

        // Lineup entries are the same transforms held in the pool, so only the references are
        // cleared here.
        if(_lineUpEnemies != null)
        {
            for(int i = 0, count = _lineUpEnemies.Count; i < count; i++)
            {
                if(_lineUpEnemies[i] != null)
                {
                    _lineUpEnemies[i] = null;
                }
            }
            _lineUpEnemies = null;
        }
    }

    /// <summary>
    /// Read-only access to the live pool dictionary; callers can change its lists, because the
    /// dictionary itself is returned.
    /// </summary>
    public Dictionary<int, List<EnemyReusable>> enemyPool
    {
        get { return _enemyPool; }
    }

    private void Awake()
    {
        // Looks the parent object up by its exact scene name; Find returns null if it is missing,
        // and the .transform access then throws, so the scene must contain that object at Awake.
        _battleField = GameObject.Find("1_BattleField").transform;
        // StageManager must be on the main camera; the load methods add the created controllers to
        // its lists and arrays.
        _stageManager = Camera.main.GetComponent<StageManager>();
        _enemyPool = new Dictionary<int, List<EnemyReusable>>();
        _lineUpEnemies = new List<Transform>();

        _directionEnemyLoadCounter = new Dictionary<int, int>();
        _segmentEnemyLoadCounter   = new Dictionary<int, int>();

        _cameraUtil  = CameraUtil.instance;
        // The fixed screen width is cached once here and used by MakeDestPosition; PrepareLineUp
        // reads CameraUtil.instance.screenWidth at call time instead.
        _screenWidth = _cameraUtil.fixedScreenWidth;
    }

    /// <summary>
    /// Stores the stage copy and caches the parts the loaders read: monster settings for levels,
    /// the tint given to every spawned character, the direction roster and the field bounds used by
    /// PrepareLineUp.
    /// </summary>
    public void SetStageData(StageDataCopy stageData)
    {
        _stageData            = stageData;
        _monsterSettings      = _stageData._monsterSettings;
        _characterColor       = _stageData._characterColor;
        _directCharacterData  = _stageData._directionData._characters;
        _fieldWidth           = _stageData._fieldWidth;
        _fieldHeightMin       = _stageData._fieldHeightMin;
        _fieldHeightMax       = _stageData._fieldHeightMax;
    }

    /// <summary>
    /// Slot data from the stage takes priority; only when the stage defines no slots are the
    /// mercenaries taken from the current profile's entry list.
    /// </summary>
    public void LoadMercenaries()
    {
        CRLog.Log("LoadMercenaries");
        int length = _stageData._slotMercenaries.Length;
        if(length > 0)
        {
            LoadSlotMercenaries();
        }
        else
        {
            LoadEntryMercenaries();
        }
    }

    /// <summary>
    /// Places one mercenary per stage slot at the slot's fixed position, level and facing.
    /// stageManager.slotMercenaries must have at least as many entries as the slot array, since
    /// index i is written directly.
    /// </summary>
    private void LoadSlotMercenaries()
    {
        SlotMercenaryData[] slotMercenaryDataArray = _stageData._slotMercenaries;
        for(int i = 0, count = slotMercenaryDataArray.Length; i < count; i++)
        {
            MercenaryType mercenary = slotMercenaryDataArray[i]._type;
            CRLog.Log("slotMercenaryDataArray[" + i + "]: " + slotMercenaryDataArray[i]._type);
            int level = slotMercenaryDataArray[i]._level;
            // The shared character data for this type is set up for the slot level before
            // PutMercenary runs Init, so the new controller reads stats for that level.
            CharacterDataPool.instance.GetCharacterData((CharacterType)mercenary).TestCharacterDataSetting(level);
            Vector3 position = slotMercenaryDataArray[i]._position;
            Transform mercenaryTransform = PutMercenary(mercenary, position, level).transform;
            CharacterBehaviorController mercenaryController = mercenaryTransform.GetComponent<CharacterBehaviorController>();
            _stageManager.mercenaries.Add(mercenaryController);
            _stageManager.slotMercenaries[i] = mercenaryController;
            mercenaryController.ChangeDirection((int)slotMercenaryDataArray[i]._faceDirection);
        }
    }

    /// <summary>
    /// Iterates the profile's entry list, so its length decides how many slots are filled; empty
    /// entries (MercenaryId.None) set their slot to null and create nothing.
    /// </summary>
    private void LoadEntryMercenaries()
    {
        MercenaryId[] mercenaryIdArray            = GameManager.instance.currentProfile._entryMercenary;
        EntryMercenaryData[] entryMercenaryDataArray = _stageData._entryMercenaries;
        for(int i = 0, count = mercenaryIdArray.Length; i < count; i++)
        {
            if(mercenaryIdArray[i] == MercenaryId.None)
            {
                _stageManager.slotMercenaries[i] = null;
                continue;
            }

            MercenaryType mercenaryType = MercenaryType.None;
            // Maps each profile id to its prefab type; an id not listed here leaves the type as
            // None, and that value is then passed to PutMercenary.
            switch(mercenaryIdArray[i])
            {
                case MercenaryId.Aaron:    mercenaryType = MercenaryType.Swordman_Aaron_M;     break;
                case MercenaryId.Angela:   mercenaryType = MercenaryType.Mage_Angela_F;        break;
                case MercenaryId.Ariana:   mercenaryType = MercenaryType.Berserker_Ariana_F;   break;
                case MercenaryId.Axmed:    mercenaryType = MercenaryType.Assassin_Axmed_F;     break;
                case MercenaryId.Azra:     mercenaryType = MercenaryType.Wizard_Azra_F;        break;
                case MercenaryId.Emily:    mercenaryType = MercenaryType.Assassin_Emily_F;     break;
                case MercenaryId.Harry:    mercenaryType = MercenaryType.Knight_Harry_M;       break;
                case MercenaryId.Hilda:    mercenaryType = MercenaryType.Archer_Hilda_F;       break;
                case MercenaryId.Kelvin:   mercenaryType = MercenaryType.Berserker_Kelvin_M;   break;
                case MercenaryId.Konrad:   mercenaryType = MercenaryType.Swordma_Konrad_M;     break;
                case MercenaryId.Landora:  mercenaryType = MercenaryType.Mage_Landora_F;       break;
                case MercenaryId.Lisianthus:   mercenaryType = MercenaryType.Wizard_Lisianthus_F;  break;
                case MercenaryId.Olga:     mercenaryType = MercenaryType.Archer_Olga_F;        break;
                case MercenaryId.Walter:   mercenaryType = MercenaryType.Knight_Walter_M;      break;
            }

            Vector3 position;
            int direction = 0;
            // Stage entry data supplies position and facing for the first entries; any index past
            // its end uses the fixed layout from GetEntryMercPosition and keeps the prefab's
            // default facing, since direction stays 0.
            if(i < entryMercenaryDataArray.Length)
            {
                position  = entryMercenaryDataArray[i]._position;
                direction = (int)entryMercenaryDataArray[i]._faceDirection;
            }
            else
                position = GetEntryMercPosition(count, i);
            // Level 0 makes PutMercenary keep the level already on the prefab's status data.
            Transform mercenaryTransform = PutMercenary(mercenaryType, position, 0).transform;
            CharacterBehaviorController mercenaryController = mercenaryTransform.GetComponent<CharacterBehaviorController>();
            _stageManager.mercenaries.Add(mercenaryController);   
            _stageManager.slotMercenaries[i] = mercenaryController;
            if(direction != 0)
                mercenaryController.ChangeDirection(direction);
        }
    }

    /// <summary>
    /// Returns a slot position when one exists for the index, otherwise a hard-coded layout chosen
    /// by the total entry count. For example, length 3 and index 1 gives (300, 260). Counts above
    /// 4, or an index beyond the layout, fall through to Vector3.zero.
    /// </summary>
    private Vector3 GetEntryMercPosition(int length, int index)
    {
        if(index < _stageData._slotMercenaries.Length)
            return _stageData._slotMercenaries[index]._position;
        switch(length)
        {
            case 1:
                switch(index)
                {
                    case 0: return new Vector3(160f,  300f);
                    default:    break;
                }
                break;
            case 2:
                switch(index)
                {
                    case 0: return new Vector3(310f,  280f);
                    case 1: return new Vector3(200f,  120f);
                    default:    break;
                }
                break;
            case 3:
                switch(index)
                {
                    case 0: return new Vector3(440f,  200f);
                    case 1: return new Vector3(300f,  260f);
                    case 2: return new Vector3(160f,  180f);
                    default:    break;
                }
                break;
            case 4:
                switch(index)
                {
                    case 0: return new Vector3(440f,  200f);
                    case 1: return new Vector3(310f,  280f);
                    case 2: return new Vector3(290f,  120f);
                    case 3: return new Vector3(160f,  190f);
                    default:    break;
                }
                break;
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Spawns every character listed for the direction sequence and stores it in
    /// stageManager.directionCharacters at the same index; types numbered 200 or more are handled
    /// as enemies, lower ones as mercenaries.
    /// </summary>
    private void CheckCharactersInDirection()
    {
        CRLog.Log("CheckCharactersInDirection");

        for(int i = 0, count = _directCharacterData.Length; i < count; i++)
        {
            DRBelongForceType force = _directCharacterData[i]._force;
            if((int)_directCharacterData[i]._type >= 200)
            {
                int temp_type = (int)_directCharacterData[i]._type;
                EnemyType enemyType = (EnemyType)temp_type;
                int enemyKey = GetEnemyPoolIndex(enemyType);
                List<EnemyReusable> list;
                if (_enemyPool.ContainsKey(enemyKey))
                {
                    list = _enemyPool[ enemyKey ];
                }
                else
                {
                    // The new list is only stored into the pool if MakeEnemy succeeds below, so a
                    // failed creation leaves no empty entry behind.
                    list = new List<EnemyReusable>();
                }

                // Each direction enemy always gets a fresh instance rather than one already in the
                // pool, so PutEnemyRealForDirection can find it by controller.
                Transform enemyTransform = MakeEnemy(enemyType, 0);
                if(enemyTransform != null)
                {
                    CharacterBehaviorController enemyCharacterBehaviorController = enemyTransform.GetComponent<CharacterBehaviorController>();
                    EnemyReusable enemyReusable = new EnemyReusable(false, enemyTransform, enemyCharacterBehaviorController);
                    list.Add(enemyReusable);
                    _enemyPool[enemyKey] = list;
                    _stageManager.directionCharacters[i] = enemyCharacterBehaviorController;
                    enemyCharacterBehaviorController.statusData.level = _directCharacterData[i]._level;
                    enemyCharacterBehaviorController.ChangeDirection((int)_directCharacterData[i]._faceDirection);
                    // Level and facing are set before the call, and PutEnemyRealForDirection sets
                    // the level again, using the monster settings when the direction level is
                    // below 1. The extra ChangeBelongForce after it applies the direction's force
                    // once more after Reset has run.
                    PutEnemyRealForDirection(enemyType, enemyCharacterBehaviorController, _directCharacterData[i]._position, Vector3.zero, false, _directCharacterData[i]._level, force);
                    enemyCharacterBehaviorController.ChangeBelongForce(force);

                    // Recorded so PrepareLineUp can leave this many instances of the type out of
                    // its preview line.
                    if (_directionEnemyLoadCounter.ContainsKey(enemyKey))
                    {
                        _directionEnemyLoadCounter[enemyKey]++;
                    }
                    else
                    {
                        _directionEnemyLoadCounter[enemyKey] = 1;
                    }
                }
                else
                {
                    CRLog.Error("MakeEnemy() return null");
                }
            }
            else
            {
                // Mercenaries listed in the direction data are created directly at their level and
                // are not pooled.
                Transform mercenaryTransform = PutMercenary((MercenaryType)_directCharacterData[i]._type, _directCharacterData[i]._position, _directCharacterData[i]._level).transform;
                CharacterBehaviorController mercenaryController = mercenaryTransform.GetComponent<CharacterBehaviorController>();
                _stageManager.directionCharacters[i] = mercenaryController;
                mercenaryController.statusData.level = _directCharacterData[i]._level;
                mercenaryController.ChangeDirection((int)_directCharacterData[i]._faceDirection);
                mercenaryController.ChangeBelongForce(force);
            }
        }
    }

    public void LoadDirectionCharacters()
    {
        CheckCharactersInDirection();
    }

    /// <summary>
    /// Works out how many instances of each enemy type must exist so that any one wave can be
    /// fielded from the pool. Random boss waves are skipped, random non-boss waves are counted
    /// three times, and all other waves once.
    /// </summary>
    private void CheckEnemiesInSegments()
    {
        _maxNumOfSameTypeEnemyAtLineup = 0;
        _totalEnemyCount = 0;

        int repeatCount = 1;
        Segment[] segmentArray = _stageData._segments;
        int lenSegment = segmentArray.Length;
        Dictionary<int, int> enemyLoadCouterTemp = new Dictionary<int, int>();
        for(int i = 0; i < lenSegment; i++)
        {
            // 랜덤 보스 웨이브인 경우 몬스터를 표시하지 않는다
            for (int j = 0, lenWave = segmentArray[i]._waves.Length; j < lenWave; j++)
            {
                if (segmentArray[i]._waves[j]._isRandom
                    && segmentArray[i]._waves[j].m_isRandomBoss)
                    continue;
                else if (segmentArray[i]._waves[j]._isRandom
                    && !segmentArray[i]._waves[j].m_isRandomBoss)
                    repeatCount = 3;
                else
                    repeatCount = 1;
                
                Phase[] phaseArray = segmentArray[i]._waves[j]._phases;
                int lenPhase = phaseArray.Length;
                // The per-wave tally is reset for each wave but not between the repeats, so a
                // random wave's counts accumulate: one phase of a type counts 1, 2, then 3 across
                // the three passes.
                enemyLoadCouterTemp.Clear();
                for(int k = 0; k < repeatCount; k++)
                {
                    for(int l = 0; l < lenPhase; l++)
                    {
                        if((int)phaseArray[l]._characterType >= 200)
                        {
                            _totalEnemyCount++;
    
                            EnemyType enemyType = (EnemyType)phaseArray[l]._characterType;
                            // Stone_Golem and Oculus are left out of the pool sizing but still
                            // added to _totalEnemyCount above.
                            if(enemyType == EnemyType.Stone_Golem || enemyType == EnemyType.Oculus)
                                continue;
                            int enemyPoolKey        = GetEnemyPoolIndex(enemyType);
                            if(enemyLoadCouterTemp.ContainsKey(enemyPoolKey))
                                enemyLoadCouterTemp[enemyPoolKey]++;
                            else
                                enemyLoadCouterTemp[enemyPoolKey] = 1;
                        }
                    }
                    // Keeps the per-type maximum over all waves: if wave A needs 2 of a type and
                    // wave B needs 5, the counter ends at 5, not 7.
                    foreach(KeyValuePair<int, int>pair in enemyLoadCouterTemp)
                    {
                        if(_segmentEnemyLoadCounter.ContainsKey(pair.Key))
                        {
                            if(_segmentEnemyLoadCounter[pair.Key] < pair.Value)
                                _segmentEnemyLoadCounter[pair.Key] = pair.Value;
                        }
                        else
                            _segmentEnemyLoadCounter[pair.Key] = pair.Value;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sizes the pool from the segment scan and creates that many deactivated instances per type,
    /// adding to any instances the direction load already put under the same key. It also records
    /// the largest per-type count as the upper bound for the lineup.
    /// </summary>
    public void LoadSegmentEnemies()
    {
        CRLog.Log("LoadSegmentEnemies");
        CheckEnemiesInSegments();
        foreach(KeyValuePair<int, int>pair in _segmentEnemyLoadCounter)
        {
            List<EnemyReusable> list;
            if(_enemyPool.ContainsKey(pair.Key))
                list = _enemyPool[pair.Key];
            else
                list = new List<EnemyReusable>();

            int enemyCount = pair.Value;
            for(int i = 0; i < enemyCount; i++)
            {
                // The key is turned back into an enemy type; this gives the type scanned only
                // while the key round-trips, that is for types numbered 200 to 215 and 300 or
                // more.
                EnemyType enemyType = GetEnemyTypeFromPoolIndex(pair.Key);
                Transform enemyTransform = MakeEnemy(enemyType, 0);

                CharacterBehaviorController enemyBehaviorController = enemyTransform.GetComponent<CharacterBehaviorController>();
                EnemyReusable enemyReusable = new EnemyReusable(false, enemyTransform, enemyBehaviorController);

                list.Add(enemyReusable);
            }

            if(_maxNumOfSameTypeEnemyAtLineup < enemyCount)
                _maxNumOfSameTypeEnemyAtLineup = enemyCount;
            _enemyPool[pair.Key] = list;
        }

    }

    /// <summary>
    /// Places a preview line of enemies at one end of the field, with invert choosing the left
    /// side. Each pool key gets its own vertical stripe, and each instance in it gets a random x
    /// inside that stripe; the instances are marked busy and recorded in _lineUpEnemies.
    /// </summary>
    public void PrepareLineUp( bool invert )
    {
        CRLog.Log("PrepareLineUp");

        // pool에 몬스터가 없으면 즉시 종료 (일반전투 x)
        int enemyPoolSize = _enemyPool.Count;
        // An empty pool clears any previous lineup before returning; the zero-count return below
        // leaves _lineUpEnemies as it was.
        if(enemyPoolSize <= 0)
        {
            _lineUpEnemies.Clear();
            return;
        }
        
        // 20이상이면 20으로 수정
        int totalEnemyCount;
        if(_totalEnemyCount >= 20)
            totalEnemyCount = 20;
        else
            totalEnemyCount = _totalEnemyCount;
        
        // 0이면 종료한다
        if( totalEnemyCount <= 0 )
        {
            return;
        }

        // 총 등장할 몬스터수/ 풀종류 수 == 각 몬스터가 라인에 등장하는 마리수
        int num = totalEnemyCount / enemyPoolSize;
        // Shares the capped total evenly across pool types. For example, 20 enemies over 3 types
        // gives 6, so no type shows more than 6, even if a wave needs more. The field keeps the
        // lowered value after this call.
        if(num < _maxNumOfSameTypeEnemyAtLineup)
            _maxNumOfSameTypeEnemyAtLineup = num;
        
        float screenWidth = CameraUtil.instance.screenWidth;

        // -> 몬스터가 등장하는 영역을 정함
        float positionOffset;

        

#region "몬스터가 등장하는 영역을 정함"
        int stripeIndex = 0;
        float regionStartX;
        float edgePositionOffset = 200f;

        // 몬스터가 왼쪽에서 등장
        if(invert)
        {
            // Left side: on a field at least two screens wide, the region ends 200 short of the
            // first screen's right edge. On a narrower field it ends at fieldWidth minus one
            // screen minus 200. Stripes are laid leftwards from regionStartX.
            if(_fieldWidth >= screenWidth * 2f)
                regionStartX = screenWidth - edgePositionOffset;
            else
                regionStartX = _fieldWidth - screenWidth - edgePositionOffset;

            positionOffset = regionStartX / enemyPoolSize;
        }
        else
        {
            if(_fieldWidth >= screenWidth * 2f)
            {
                // Right side, wide field: for example, field 2500, screen 1000 and 4 pool types
                // give regionStartX 1700 and stripes 200 wide, so stripe 0 covers 1700 to 1900 and
                // stripe 1 covers 1900 to 2100.
                regionStartX = _fieldWidth - screenWidth + edgePositionOffset;
                positionOffset = (screenWidth - edgePositionOffset) / enemyPoolSize;
            }
            else
            {
                // Right side, narrow field: the region runs from one screen plus 200 to the
                // field's end; if the field is shorter than that, the offset turns negative and
                // the stripes run backwards.
                regionStartX = screenWidth + edgePositionOffset;
                positionOffset = (_fieldWidth - regionStartX) / enemyPoolSize;
            }
        }
#endregion

        // 위치의 제한은 해당몬스터가 포함될 라인의 높이 값으로 잡는다. 어쨋든 화면에 모두 보여야 하므로
        float fieldHeightMin = _fieldHeightMin;
        float fieldHeightMax = _fieldHeightMax;
        // Midpoint of the walkable band; e.g. min 100 and max 400 give 250.
        float fieldCentre = fieldHeightMin + (fieldHeightMax - fieldHeightMin) * 0.5f;

        // necessary iteration times = _battlePoolSize t _maxNumOfSameTypeEnemyAtLineup
        // KeyValuePair = (enemyPoolKey, List<EnemyReusable>)
        foreach(KeyValuePair<int, List<EnemyReusable>> pair in _enemyPool)
        {
            int poolKey             = pair.Key;
            // Counts every instance of the type, busy or not; direction instances are subtracted
            // below, and the result is then capped by _maxNumOfSameTypeEnemyAtLineup.
            int nEnemyCountAtLine   = pair.Value.Count;
            EnemyType enemyType     = GetEnemyTypeFromPoolIndex(poolKey);

            if(enemyType == EnemyType.Stone_Golem || enemyType == EnemyType.Oculus)
            {
                // don't have to make enemyType of Stone_Golem(It will be put with rotate) && Oculus
                continue;
            }
    
            // 라인에 몬스터를 배치하기 위한 값을 구한다.
            // ex) 블루맨 라이드가 2마리이면 블루맨라이드를 2마리 등장시킴
            
            if(_directionEnemyLoadCounter.ContainsKey(poolKey))
                nEnemyCountAtLine -= _directionEnemyLoadCounter[poolKey];

            //라인에 세우는 몬스터의 총 수를 정함
            nEnemyCountAtLine = Mathf.Min( _maxNumOfSameTypeEnemyAtLineup, nEnemyCountAtLine );
            
            for(int index = 0; index < nEnemyCountAtLine; index++ )
            {
                // The stripe's left edge relative to regionStartX; Random.Range with floats
                // returns a value between the two bounds.
                float subPosition = positionOffset * stripeIndex;

                //몬스터 하나의 x좌표를 정함
                float posX;
                if(invert)
                    posX = regionStartX - Random.Range(subPosition, subPosition + positionOffset);
                else
                    posX = regionStartX + Random.Range(subPosition, subPosition + positionOffset);
                
                
                //처음 등장 몬스터
                if( index == 0 ) 
                {
                    // The narrowed band replaces the locals and is never widened again, so from
                    // the first enemy of the first type onward every y is drawn from the centre
                    // plus or minus 64.
                    fieldHeightMin = fieldCentre - 64f;
                    fieldHeightMax = fieldCentre + 64f;
                }

                float posY = Random.Range(fieldHeightMin, fieldHeightMax);
                Vector3 enemyPosition = new Vector3(posX, posY);

                // Passes lineup = true, so the instance keeps its force and battle mode and has
                // its AI turned off, since enableAI is false; if no free instance remains, null
                // comes back and that slot is skipped.
                Transform enemyTransform = PutEnemyReal(enemyType, enemyPosition, false, false, true, 0);
                if(enemyTransform != null)
                {
                    enemyTransform.gameObject.SetActiveRecursively(true);

                    // On the right side the sprite is mirrored on x so the line faces the other
                    // way.
                    if(!invert)
                    {
                        Vector3 localScale = enemyTransform.localScale;
                        localScale.x *= -1;
                        enemyTransform.localScale = localScale;
                    }

                    if(enemyType != EnemyType.Stone_Golem && enemyType != EnemyType.Oculus)
                        _lineUpEnemies.Add(enemyTransform);
                }
            }

            stripeIndex++;
        }
    }

    /// <summary>
    /// Frees every lineup instance at once, with no fade, and empties stageManager.enemies, so any
    /// enemies registered there are dropped as well.
    /// </summary>
    public void HideEnemyLineUp()
    {
        CRLog.Log("HideEnemyLineUp");
        foreach(Transform enemyTransform in _lineUpEnemies)
            ForceRecallCorpseHandler(enemyTransform);

        _lineUpEnemies.Clear();

        _stageManager.enemies.Clear();
    }

    /// <summary>
    /// Turns an enemy type number into a compact pool key: values of 300 or more map to value − 300
    /// + 16, others to value − 200. For example, 203 gives 3 and 302 gives 18.
    /// </summary>
    public int GetEnemyPoolIndex(EnemyType enemyType)
    {
        int index = (int)enemyType;
        if(index >= 300)
            index = index - 300 + 16;
        else
            index -= 200;

        return index;
    }

    /// <summary>
    /// Inverse of GetEnemyPoolIndex: keys below 16 give 200 + key, others 300 + key − 16; for
    /// example, 18 gives 302 again.
    /// </summary>
    public EnemyType GetEnemyTypeFromPoolIndex(int poolIndex)
    {
        EnemyType enemyType = (poolIndex < 16)? (EnemyType)(200 + poolIndex) : (EnemyType)(300 + (poolIndex - 16));
        return enemyType;
    }

    /// <summary>
    /// Instantiates one enemy from the Resources path given by the enum's string value, then
    /// attaches its shadow sprite, selection ring, command line and HP bar. It returns the instance
    /// deactivated and parked off-field, ready to be stored in the pool.
    /// </summary>
    public Transform MakeEnemy(EnemyType id, int level)
    {
        int poolIndex = (int)id;
        if(poolIndex >= 300)
            poolIndex = poolIndex - 300 + 16;
        else if (poolIndex >= 200)
            poolIndex -= 200;
        
        string sz = EnumUtil.GetStringValue(id);
        // Resources.Load returns null when no asset exists at that path, and Instantiate then
        // throws, so every enemy type that reaches here needs a prefab at its string value.
        Transform enemyTransform = ((GameObject)GameObject.Instantiate(Resources.Load(sz, typeof(GameObject)))).transform;
        CharacterBehaviorController enemyController = enemyTransform.GetComponent<CharacterBehaviorController>();
        enemyController.originalColor = _characterColor;
        enemyController.currentColor  = _characterColor;
        enemyTransform.parent         = _battleField;
        enemyTransform.position       = new Vector3(-400, -400, 1);
        // The name is the numeric type, which the recall handlers read back with int.Parse to find
        // the pool key, so it must stay unchanged.
        enemyTransform.name           = ((int)id).ToString();

        enemyController.characterType = (CharacterType)id;

        // Level 0 means the stage monster settings decide the level, with a minimum of 1; the
        // level is set before Init.
        if( level == 0 )
            enemyController.statusData.level = GetEnemyLevelInMonstersSettings(id);
        else
            enemyController.statusData.level = level;

        CRLog.L( "Level : InLv -> "+enemyController.statusData.level + " / SetLv -> " + level );
        enemyController.Init();

        SpriteRenderer shadowSpriteRenderer = enemyTransform.Find("Shadow").GetComponent<SpriteRenderer>();
        shadowSpriteRenderer.depth          = 471;
        SpriteAsset spriteAsset             = (SpriteAsset)Resources.Load("SpriteAssets/GameSceneUIAssets", typeof(SpriteAsset));
        SpriteGroup[] spriteGroupArray      = spriteAsset.spriteGroups;
        // The character's size value picks both the shadow frame in the first sprite group and the
        // entry in Values.UNIT_SHADOW_SIZE, so each size must have an entry in both.
        int spriteGroupLength               = (int)enemyController.characterData.size;
        Sprite shadowSprite                 = spriteGroupArray[0].frames[spriteGroupLength];
        shadowSpriteRenderer.Clear();
        shadowSpriteRenderer.AttachSprite(shadowSprite);

        GameObject selectRoundGameObject = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/UI/SelectRound", typeof(GameObject)));
        selectRoundGameObject.name = "SelectRound";
        enemyController.selectRound = selectRoundGameObject.GetComponent<SelectRound>();
        Transform selectRoundTransform = selectRoundGameObject.transform;
        selectRoundTransform.parent = enemyTransform;
        selectRoundTransform.localPosition = Vector3.zero;
        Vector3 localScale = selectRoundTransform.localScale;
        float scale = Values.UNIT_SHADOW_SIZE[spriteGroupLength] / 230f;
        localScale.x = localScale.y = scale;
        selectRoundTransform.localScale = localScale;
        SpriteRenderer selectRoundSpriteRenderer = selectRoundTransform.GetComponent<SpriteRenderer>();
        // Red ring for enemies; PutMercenary uses green.
        selectRoundSpriteRenderer.color = Color.red;
        selectRoundSpriteRenderer.depth = 468;

        GameObject cmdLineGameObject = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/UI/CmdLine", typeof(GameObject)));
        cmdLineGameObject.name = "CmdLine";
        Transform cmdLineTransform = cmdLineGameObject.transform;
        cmdLineTransform.parent = enemyTransform;
        cmdLineTransform.localPosition = Vector3.zero;
        SpriteRenderer cmdLineSpriteRenderer = cmdLineTransform.GetComponent<SpriteRenderer>();
        cmdLineSpriteRenderer.depth          = 468;
        CmdLine cmdLine                     = cmdLineTransform.GetComponent<CmdLine>();
        enemyController.cmdLine              = cmdLine;

        CharacterController characterController = enemyController.GetComponent<CharacterController>();
        Transform           host = enemyController.selfTransform;
        HPBarType           type = HPBarType.Enemy;
        float               maxHp = enemyController.statusData.totalMaxHp;
        float               curHp = enemyController.statusData.currentHp;
        // The HP bar is as wide as the collider's diameter, centred on x by starting at minus half
        // the width, and sits 80 above the collider's height.
        float               width = characterController.radius * 2f;
        Vector2             pos;
        pos.x = -width * 0.5f;
        pos.y = characterController.height + 80f;
        HPBar hpBar = new HPBar(type, maxHp, curHp, pos, width, host);
        enemyController.SetHPBar(hpBar);

        // Left inactive until PrepareLineUp or a spawn path switches it on.
        enemyTransform.gameObject.SetActiveRecursively(false);

        return enemyTransform;
    }

    /// <summary>
    /// Creates a mercenary the same way MakeEnemy creates an enemy, but leaves it active at the
    /// given position, tags it "Mercenary", uses a green ring and an HP bar of type Null, and does
    /// not pool it.
    /// </summary>
    public Transform PutMercenary(MercenaryType id, Vector3 bornPostion, int level = 0)
    {
        string sz = EnumUtil.GetStringValue(id);
        Transform mercenaryTransform = ((GameObject)GameObject.Instantiate(Resources.Load(sz, typeof(GameObject)))).transform;
        CharacterBehaviorController mercenaryController = mercenaryTransform.GetComponent<CharacterBehaviorController>();
        mercenaryController.originalColor = _characterColor;
        mercenaryController.currentColor  = _characterColor;
        mercenaryTransform.parent         = _battleField;
        mercenaryTransform.position       = bornPostion;
        mercenaryTransform.name           = ((int)id).ToString();

        mercenaryController.characterType = (CharacterType)id;
        mercenaryController.selfTransform.tag = "Mercenary";
        // Only a positive level overrides the prefab's level; 0 keeps the default.
        if(level > 0)
            mercenaryController.statusData.level = level;
        mercenaryController.Init();

        SpriteRenderer shadowSpriteRenderer = mercenaryTransform.Find("Shadow").GetComponent<SpriteRenderer>();
        shadowSpriteRenderer.depth          = 471;
        SpriteAsset spriteAsset             = (SpriteAsset)Resources.Load("SpriteAssets/GameSceneUIAssets", typeof(SpriteAsset));
        SpriteGroup[] spriteGroupArray      = spriteAsset.spriteGroups;
        int spriteGroupLength               = (int)mercenaryController.characterData.size;
        Sprite shadowSprite                 = spriteGroupArray[0].frames[spriteGroupLength];
        shadowSpriteRenderer.Clear();
        shadowSpriteRenderer.AttachSprite(shadowSprite);

        GameObject selectRoundGameObject   = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/UI/SelectRound", typeof(GameObject)));
        selectRoundGameObject.name = "SelectRound";
        mercenaryController.selectRound    = selectRoundGameObject.GetComponent<SelectRound>();
        Transform selectRoundTransform     = selectRoundGameObject.transform;
        selectRoundTransform.parent        = mercenaryTransform;
        selectRoundTransform.localPosition = Vector3.zero;
        Vector3 localScale                 = selectRoundTransform.localScale;
        float scale                        = Values.UNIT_SHADOW_SIZE[spriteGroupLength] / 230f;
        localScale.x = localScale.y        = scale;
        selectRoundTransform.localScale    = localScale;
        SpriteRenderer selectRoundSpriteRenderer = selectRoundTransform.GetComponent<SpriteRenderer>();
        selectRoundSpriteRenderer.color          = Color.green;
        selectRoundSpriteRenderer.depth          = 468;

        GameObject cmdLineGameObject        = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/UI/CmdLine", typeof(GameObject)));
        cmdLineGameObject.name = "CmdLine";
        Transform cmdLineTransform          = cmdLineGameObject.transform;
        cmdLineTransform.parent             = mercenaryTransform;
        cmdLineTransform.localPosition      = Vector3.zero;
        SpriteRenderer cmdLineSpriteRenderer= cmdLineTransform.GetComponent<SpriteRenderer>();
        cmdLineSpriteRenderer.depth         = 468;
        CmdLine cmdLine                     = cmdLineTransform.GetComponent<CmdLine>();
        mercenaryController.cmdLine         = cmdLine;

        CharacterController characterController = mercenaryController.GetComponent<CharacterController>();
        Transform           host = mercenaryController.selfTransform;
        HPBarType           type = HPBarType.Null;
        float               maxHp = mercenaryController.statusData.totalMaxHp;
        float               curHp = mercenaryController.statusData.currentHp;
        float               width = characterController.radius * 2f;
        Vector2             pos;
        pos.x = -width * 0.5f;
        pos.y = characterController.height + 80f;
        HPBar hpBar = new HPBar(type, maxHp, curHp, pos, width, host);

        mercenaryController.SetHPBar(hpBar);
        return mercenaryTransform;
    }

    /// <summary>
    /// Shortcut that spawns on the enemy side.
    /// </summary>
    public Transform PutEnemyReal(EnemyType id, Vector3 bornPosition, bool randomAppear, bool enableAI, bool lineup, int Level)
    {
        return PutEnemyReal(id, bornPosition, randomAppear, enableAI, DRBelongForceType.Enemy, lineup, Level);
    }
    /// <summary>
    /// Hands out the first free pooled instance of the type, moves it to bornPosition and sets it
    /// up. Returns null when the type has no pool entry or every instance is busy, so callers must
    /// check the result.
    /// </summary>
    public Transform PutEnemyReal(EnemyType id, Vector3 bornPosition, bool randomAppear, bool enableAI, DRBelongForceType forceType, bool lineup, int iLv)
    {
        int poolKey = GetEnemyPoolIndex(id);
        if(_enemyPool.ContainsKey(poolKey))
        {
            for(int i = 0, length = _enemyPool[poolKey].Count; i < length; i++)
            {
                EnemyReusable reusableEnemy = _enemyPool[poolKey][i];
                if(!reusableEnemy._busy)
                {
                    reusableEnemy._busy = true;
                    Transform transform = reusableEnemy._transform;
                    transform.position  = bornPosition;
                    CharacterBehaviorController characterBehaviorController = transform.GetComponent<CharacterBehaviorController>();
                    // Lineup instances skip the force and battle-mode change, so their state is
                    // left as it was.
                    if(!lineup)
                    {
                        characterBehaviorController.ChangeBelongForce(forceType);
                        characterBehaviorController.SetBattleMode();
                    }

                    // The settings level is looked up on every call, even when iLv overrides it; a
                    // non-zero iLv wins.
                    int level = GetEnemyLevelInMonstersSettings(id);
                    if( level < 1 )
                    {
                        level = 1;
                    }

                    if( iLv == 0)
                        characterBehaviorController.statusData.level = level;
                    else
                        characterBehaviorController.statusData.level = iLv;
                    CRLog.L( "CC Level : InLv -> "+characterBehaviorController.statusData.level + " / SetLv -> " + iLv );
                        
                    characterBehaviorController.Reset();
                    AttackRangeType attackRangeType = characterBehaviorController.characterData.attackRangeType;
                    // With AI on, three ways in: randomAppear plays the appear action and
                    // CompleteAppear then starts the AI. A ranged enemy first walks to
                    // MakeDestPosition with AI off, and CompleteMove then starts the AI. Any other
                    // enemy gets AI at once.
                    if(enableAI)
                    {
                        if(randomAppear)
                        {
                            characterBehaviorController.OnAppear(bornPosition, this);
                        }
                        else if(attackRangeType == AttackRangeType.Range)
                        {
                            characterBehaviorController.DeactivateAI();
                            characterBehaviorController.OnMove(MakeDestPosition(bornPosition), (IBehaviorModuleListener)this);
                        }
                        else
                        {
                            characterBehaviorController.ActivateAI();
                        }
                    }
                    else
                    {
                        characterBehaviorController.DeactivateAI();
                    }

                    return transform;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Sets up one specific pooled instance, matched by its controller, for the direction sequence.
    /// The indexer throws KeyNotFoundException if the type has no pool entry, so the instance must
    /// already be in the pool, as CheckCharactersInDirection ensures. Returns null if no entry
    /// holds that controller.
    /// </summary>
    public Transform PutEnemyRealForDirection(EnemyType id, CharacterBehaviorController characterBehaviorController,
                                              Vector3 bornPosition, Vector3 destPosition, bool enableAI, int level, DRBelongForceType forceType)
    {
        int poolKey = GetEnemyPoolIndex(id);
        for(int i = 0, length = _enemyPool[poolKey].Count; i < length; i++)
        {
            EnemyReusable reusableEnemy = _enemyPool[poolKey][i];
            if(reusableEnemy._characterBehaviorController.Equals(characterBehaviorController))
            {
                reusableEnemy._busy = true;
                Transform transform = reusableEnemy._transform;
                transform.position  = bornPosition;
                characterBehaviorController.ChangeBelongForce(forceType);
                characterBehaviorController.SetBattleMode();

                // A level below 1 falls back to the monster settings; otherwise the given level is
                // kept.
                if(level < 1 )
                {
                    level = GetEnemyLevelInMonstersSettings(id);
                }
                characterBehaviorController.statusData.level = level;
                characterBehaviorController.Reset();
                AttackRangeType attackRangeType = characterBehaviorController.characterData.attackRangeType;
                // Stone_Golem and Oculus ignore enableAI and play their own entry action with no
                // listener; the golem is stored on the stage manager, and the Oculus is stored
                // there only on boss stages.
                if(id == EnemyType.Stone_Golem)
                {
                    characterBehaviorController.OnAppear(bornPosition, true, null);
                    _stageManager.stoneGolem = characterBehaviorController;
                }
                else if(id == EnemyType.Oculus)
                {
                    characterBehaviorController.OnMove(bornPosition, true, null);
                    if(GameManager.instance.currentGameStage.isBoss)
                        _stageManager.ocurusBoss = characterBehaviorController;
                }
                else if(enableAI)
                {
                    if(attackRangeType == AttackRangeType.Range)
                    {
                        characterBehaviorController.DeactivateAI();                    
                        characterBehaviorController.OnMove(MakeDestPosition(bornPosition), (IBehaviorModuleListener)this);
                    }
                    else
                    {
                        characterBehaviorController.ActivateAI();
                    }
                }
                else
                {
                    characterBehaviorController.DeactivateAI();
                }

                return transform;
            }
        }
        return null;
    }

    /// <summary>
    /// Picks a point just inside the current camera view on x, keeping y and z. For example, camera
    /// x 500 and width 1000 give 1400 for a position at 1600 and above, and 600 for any position
    /// below 1500, including ones already on screen.
    /// </summary>
    public Vector3 MakeDestPosition(Vector3 position)
    {
        Vector3 destPosition = position;     
        if(position.x >= _cameraUtil.CurrentPositionX() + _screenWidth)
            destPosition.x = _cameraUtil.CurrentPositionX() + _screenWidth - 100f;
        else
            destPosition.x = _cameraUtil.CurrentPositionX() + 100f;

        return destPosition;
    }

    /// <summary>
    /// Returns the level of the first setting whose type matches, or 1 if none matches or the
    /// stored level is below 1. Throws if called before SetStageData, since foreach over a null
    /// list fails.
    /// </summary>
    public int GetEnemyLevelInMonstersSettings(EnemyType type)
    {
        int level = 1;
        foreach(MonsterSetting setting in _monsterSettings)
        {
            if(setting._type == type)
            {
                level = setting._level;
                break;
            }
        }
        if(level < 1)
            level = 1;
        return level;
    }

    /// <summary>
    /// The corpse is handled on a coroutine so the caller returns at once; forceErase fades the
    /// body even if the mercenary is not waiting for revival.
    /// </summary>
    public void RecallMercenaryCorpse(Transform mercenary, bool forceErase)
    {
        StartCoroutine(RecallMercenaryCorpseHandler(new MercenaryRecallCorpseData(mercenary, forceErase)));
    }

    private IEnumerator RecallMercenaryCorpseHandler(MercenaryRecallCorpseData data)
    {
        // After a 4-second delay, the body and shadow fades are started only if the erase is
        // forced or the mercenary is in the revival list; otherwise nothing more happens.
        yield return new WaitForSeconds(4f);
        if(data._forceErase)
        {
            IEFadeData fadeData = new IEFadeData(ImageObjectType.Sprite, 
                                                data._mercenary.GetComponent<SpriteRenderer>(), null,
                                                0.8f, 0f, 0f, false, true);
            ImageEffect.instance.FadeOut(fadeData);

            fadeData = new IEFadeData(ImageObjectType.Sprite,
                                      data._mercenary.Find("Shadow").GetComponent<SpriteRenderer>(), null,
                                      0.4f, 0f, 0f, false, true);
            ImageEffect.instance.FadeOut(fadeData);

            StartCoroutine(RecallMercenaryCorpseRepeater(data._mercenary));
        }
        else if(_stageManager.revivalList.Contains(data._mercenary.GetComponent<CharacterBehaviorController>()))
        {

            IEFadeData fadeData = new IEFadeData(ImageObjectType.Sprite, 
                                                data._mercenary.GetComponent<SpriteRenderer>(), null,
                                                0.8f, 0f, 0f, false, true);
            ImageEffect.instance.FadeOut(fadeData);

            fadeData = new IEFadeData(ImageObjectType.Sprite,
                                      data._mercenary.Find("Shadow").GetComponent<SpriteRenderer>(), null,
                                      0.4f, 0f, 0f, false, true);
            ImageEffect.instance.FadeOut(fadeData);

            StartCoroutine(RecallMercenaryCorpseRepeater(data._mercenary));
        }
    }

    /// <summary>
    /// Polls every 0.1 seconds until the body's alpha reaches 0, then hides the mercenary and parks
    /// it off-field. Polling stops without hiding if the mercenary leaves the revival list while
    /// still visible.
    /// </summary>
    private IEnumerator RecallMercenaryCorpseRepeater(Transform mercenary)
    {
        yield return new WaitForSeconds(0.1f);

        if(mercenary.GetComponent<SpriteRenderer>().color.a > 0)
        {
            if(_stageManager.revivalList.Contains(mercenary.GetComponent<CharacterBehaviorController>()))
                StartCoroutine(RecallMercenaryCorpseRepeater(mercenary));
        }
        else
        {
            mercenary.gameObject.SetActiveRecursively(false);
            mercenary.position = new Vector3(-100, -100, 1);
        }
    }

    /// <summary>
    /// Starts the body and shadow fades at once, then frees the pool slot once the body is fully
    /// transparent.
    /// </summary>
    public void RecallMonsterCorpse(Transform enemy)
    {
        IEFadeData fadeData = new IEFadeData(ImageObjectType.Sprite, 
                                             enemy.GetComponent<SpriteRenderer>(), null,
                                             0.8f, 0f, 2f, false, true);
        ImageEffect.instance.FadeOut(fadeData);

        fadeData = new IEFadeData(ImageObjectType.Sprite,
                                  enemy.Find("Shadow").GetComponent<SpriteRenderer>(), null,
                                  0.4f, 0f, 0f, false, true);
        ImageEffect.instance.FadeOut(fadeData);

        StartCoroutine(RecallCorpseHandler(enemy));
    }

    private IEnumerator RecallCorpseHandler(Transform enemy)
    {
        // Checking starts only after 4 seconds, then goes on at 0.1-second steps.
        yield return new WaitForSeconds(4f);
        StartCoroutine(RecallCorpseHandlerRepeater(enemy));
    }

    private IEnumerator RecallCorpseHandlerRepeater(Transform enemy)
    {
        yield return new WaitForSeconds(0.1f);
        if(enemy.GetComponent<SpriteRenderer>().color.a > 0)
        {
            StartCoroutine(RecallCorpseHandlerRepeater(enemy));
        }
        else
        {
            // The pool key comes from the numeric GameObject name set in MakeEnemy; a renamed
            // object makes int.Parse throw.
            int enemyKey = GetEnemyPoolIndex((EnemyType)(int.Parse(enemy.name)));
            List<EnemyReusable> list = _enemyPool[enemyKey];
            foreach(EnemyReusable reusable in list)
            {
                if(reusable._transform == enemy)
                {
                    enemy.gameObject.SetActiveRecursively(false);
                    enemy.position = new Vector3(-100, -100, 1);
                    // Clearing the busy flag lets PutEnemyReal hand this instance out again.
                    reusable._busy = false;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Same release as the fade path, but at once and without waiting for alpha; HideEnemyLineUp
    /// uses it for the preview line.
    /// </summary>
    private void ForceRecallCorpseHandler(Transform enemy)
    {
        int enemyKey = GetEnemyPoolIndex((EnemyType)(int.Parse(enemy.name)) );
        List<EnemyReusable> list = _enemyPool[enemyKey];

        foreach(EnemyReusable reusable in list)
        {
            if(reusable._transform == enemy)
            {
                enemy.gameObject.SetActiveRecursively(false);
                enemy.position = new Vector3(-100, -100, 1);
                reusable._busy = false;
                break;
            }
        }
    }

    // interface

    public void CompleteOneAttack(CharacterBehaviorController invokerController)
    {

    }

    public void OnOneAttaking(CharacterBehaviorController invokerController)
    {

    }

    /// <summary>
    /// Reached when a ranged enemy from PutEnemyReal or PutEnemyRealForDirection finishes walking
    /// in; the listener is cleared first so later moves do not call back here, then the AI takes
    /// over.
    /// </summary>
    public void CompleteMove(CharacterBehaviorController moverController)
    {
        moverController.moveModule.behaviorListerner = null;
        moverController.ActivateAI();
    }

    public void CompleteHit(CharacterBehaviorController hittedController)
    {

    }

    /// <summary>
    /// Reached after OnAppear was started with this listener in PutEnemyReal; the enemy gets its AI
    /// only once the appear action ends.
    /// </summary>
    public void CompleteAppear(CharacterBehaviorController selfController)
    {
        CRLog.Log("CompleteAppear");
        selfController.ActivateAI();
    }

    public void CompleteSkill(CharacterBehaviorController invokerController, SkillId skillId)
    {

    }

    public void StartSkill(CharacterBehaviorController invokerController, SkillId skillId, int skillEntryNumber, bool isUnbeatable)
    {

    }

    public void CancelBehavior(CharacterBehaviorController invokerController, ConditionType condition)
    {

    }

    public void ChangeCondition(ConditionType condition)
    {

    }

    /// <summary>
    /// Bundles the two arguments so they can be passed to the corpse coroutine as one object.
    /// </summary>
    private class MercenaryRecallCorpseData
    {
        public Transform _mercenary;
        public bool      _forceErase;

        public MercenaryRecallCorpseData(Transform mercenary, bool forceErase)
        {
            _mercenary   = mercenary;
            _forceErase = forceErase;
        }
    }
}
