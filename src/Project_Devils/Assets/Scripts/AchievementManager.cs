/*
 * Holds the achievement list as a singleton that survives scene loads, and turns game events into
 * achievement notices shown on screen. The list is loaded once from a Resources prefab. Gameplay
 * code calls the Check method for the event that happened. Each one scans the list for
 * still-closed achievements of the matching type, lets each achievement evaluate itself, and
 * passes the resulting state to CheckNoticeEffect. That method queues the achievement and starts
 * the ShowNotice coroutine, which shows queued entries one at a time and re-runs
 * CheckAchievementCount before each, so unlocking achievements can in turn unlock count-based
 * ones.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public sealed class AchievementManager : MonoBehaviour {

    /// <summary>
    /// Assigned only by CreateSingleInstance; Awake does not set it, so a manager added to a
    /// GameObject any other way is not reachable through instance.
    /// </summary>
    private static AchievementManager _instance = null;
    private List<BaseAchievementData> _achievementDataList;
    /// <summary>
    /// Achievements waiting for a notice, oldest first; index 0 is the one currently on screen, and
    /// it stays in the list until its display time is over.
    /// </summary>
    private List<BaseAchievementData> _achievementQueue;
    /// <summary>
    /// True from the first step of ShowNotice until its queue runs empty; CheckNoticeEffect reads
    /// it so that only one ShowNotice coroutine runs at a time.
    /// </summary>
    private bool _isShowing;

    /// <summary>
    /// Returns the manager's own list, not a copy, so changes made by callers affect every Check
    /// method.
    /// </summary>
    public List<BaseAchievementData> achievementDataList { get { return _achievementDataList; } }
    public bool isShowing { get { return _isShowing; } }

    /// <summary>
    /// Lazily creates the manager on first access. If no GameObject named GlobalSingletons exists,
    /// nothing is created and this returns null.
    /// </summary>
    public static AchievementManager instance
    {
        get {
           if (null == _instance)
           {
                CreateSingleInstance();
           }
           return _instance;
       }
   }

   void Awake()
   {
        _achievementDataList = null;
        _achievementQueue = new List<BaseAchievementData>();
        string path = "GameData/AchievementData";
        // The prefab is instantiated only to read its AchievementInitializer's list. The list
        // reference is kept, and the temporary object is destroyed right after.
        GameObject achievementDataPrefab = Instantiate(Resources.Load(path), Vector3.zero, Quaternion.identity) as GameObject;
        _achievementDataList = achievementDataPrefab.GetComponent<AchievementInitializer>().achievementDataList;
        Destroy(achievementDataPrefab);
        // Keeps the host GameObject, and with it the loaded list and pending queue, alive across
        // scene loads.
        DontDestroyOnLoad(transform.gameObject);
   }

   void OnApplicationQuit()
   {
        ReleaseSelf();
   }

   /// <summary>
   /// Calls ReleaseSelf on every achievement and then leaves both lists null, so no other method of
   /// this class can be used afterwards.
   /// </summary>
   void ReleaseSelf()
   {
        if (_achievementQueue != null)
        {
            _achievementQueue.Clear();
            _achievementQueue = null;
        }

        if (_achievementDataList != null)
        {
            foreach (BaseAchievementData data in _achievementDataList)
            {
                data.ReleaseSelf();
            }
            _achievementDataList.Clear();
            _achievementDataList = null;
        }
   }

    /// <summary>
    /// AddComponent runs the new component's Awake immediately on an active object, so the list is
    /// already loaded when _instance is assigned and returned. GetComponent returns the first
    /// AchievementManager on that object.
    /// </summary>
    public static void CreateSingleInstance()
    {
        if (null == _instance)
        {
            GameObject globalSingletons = GameObject.Find("GlobalSingletons");
            if (globalSingletons != null)
            {
                globalSingletons.AddComponent<AchievementManager>();
                _instance = globalSingletons.GetComponent<AchievementManager>();
            }
        }
    }

    /// <summary>
    /// Drops any pending notices before calling Reset on each achievement. _isShowing is not
    /// changed here.
    /// </summary>
    public void Reset()
    {
        _achievementQueue.Clear();
        foreach (BaseAchievementData data in _achievementDataList)
        {
            data.Reset();
        }
    }

    /// <summary>
    /// Re-applies the reward of each achievement that is in the Reward state and whose reward is
    /// marked continuous. One-off rewards, and achievements in any other state, are left alone.
    /// </summary>
    public void Init()
    {
        // 씬 마다 리셋
        for (int i = 0, count = _achievementDataList.Count; i < count; ++i)
        {
            BaseAchievementData data = _achievementDataList[i];
            if (data.baseReward.isContinuous && data.achievementState == AchievementStateType.Reward)
            {
                data.baseReward.ApplyReward();
            }
        }
    }

    /// <summary>
    /// Linear search that returns the first entry with a matching id, or null when none matches.
    /// </summary>
    public BaseAchievementData GetAchievementData(AchievementId id)
    {
        foreach (BaseAchievementData data in _achievementDataList)
        {
            if (data.id == id)
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Sums the points of every achievement whose state is anything but Close. For example, entries
    /// worth 10, 20 and 30 in the states Close, Reward and some other non-Close state give 50.
    /// </summary>
    public int GetTotalEarnedPoint()
    {
        int point = 0;
        for (int i = 0, count = _achievementDataList.Count; i < count; ++i)
        {
            BaseAchievementData data = _achievementDataList[i];
            if (data.achievementState != AchievementStateType.Close)
            {
                point += data.point;
            }
        }

        return point;
    }

    /// <summary>
    /// Despite its name, isAchieved is a state: any result other than Close counts as a change
    /// worth announcing.
    /// </summary>
    void CheckNoticeEffect(AchievementStateType isAchieved, BaseAchievementData data)
    {
        if (isAchieved != AchievementStateType.Close)
        {
            _achievementQueue.Add(data);
            if (!_isShowing)
            {
                // The coroutine is started by name. Its first step runs synchronously and sets
                // _isShowing, so a second achievement unlocked in the same frame is only queued
                // and no second coroutine starts.
                StartCoroutine("ShowNotice");
            }
        }
    }

    IEnumerator ShowNotice()
    {
        _isShowing = true;
        AchievementNotice achievementNotice = null;
        while (true)
        {
            // Ending the loop with _isShowing false lets the next CheckNoticeEffect start a fresh
            // coroutine.
            if (_achievementQueue.Count == 0)
            {
                _isShowing = false;
                break;
            }

            // Runs before every notice, so achievements queued since the last pass are counted.
            // Any AchievementCount achievement unlocked here is appended behind the current entry
            // and shown by this same loop.
            CheckAchievementCount();

            // The front entry is only read here; it is removed after both waits, so the queue
            // cannot appear empty while a notice is on screen.
            BaseAchievementData achievementData = _achievementQueue[0];
            if (achievementNotice == null)
            {
                achievementNotice = new AchievementNotice();
            }
            achievementNotice.Show(achievementData);
            // Each entry takes about 4 seconds: 3 shown plus 1 hidden. Three queued achievements
            // therefore take about 12 seconds to get through.
            yield return new WaitForSeconds(3f);
            achievementNotice.Hide();
            yield return new WaitForSeconds(1f);
            lock (_achievementQueue)
            {
                _achievementQueue.RemoveAt(0);
            }
        }

        // One AchievementNotice is reused for the whole queue and released only once the queue has
        // drained.
        if (achievementNotice != null)
        {
            achievementNotice.ReleaseSelf();
        }
    }

    /// <summary>
    /// Same pattern as every Check method below: only achievements of the matching type that are
    /// still Close are evaluated, so an achievement that has already changed state is not announced
    /// again unless Reset puts it back.
    /// </summary>
    public void CheckWinCount()
    {
        foreach (BaseAchievementData data in _achievementDataList)
        {
            if (data.type == AchievementType.WinCount && data.achievementState == AchievementStateType.Close)
            {
                // Each entry whose type is WinCount must be a BaseWinCountAchievement; otherwise
                // the as-cast yields null and the call throws. The same holds for each type and
                // subclass pair below.
                AchievementStateType isAchieved = (data as BaseWinCountAchievement).CheckAchievement();
                CheckNoticeEffect(isAchieved, data);
            }
        }
    }

    /// <summary>
    /// Evaluates still-closed LoseCount achievements and announces any whose state changes.
    /// </summary>
    public void CheckLoseCount()
    {
        foreach (BaseAchievementData data in _achievementDataList)
        {
            if (data.type == AchievementType.LoseCount && data.achievementState == AchievementStateType.Close)
            {
                AchievementStateType isAchieved = (data as BaseLoseCountAchievement).CheckAchievement();
                CheckNoticeEffect(isAchieved, data);
            }
        }
    }

    /// <summary>
    /// Evaluates still-closed ShopDealCount achievements the same way.
    /// </summary>
    public void CheckShopDealCount()
    {
        foreach (BaseAchievementData data in _achievementDataList)
        {
            if (data.type == AchievementType.ShopDealCount && data.achievementState == AchievementStateType.Close)
            {
                AchievementStateType isAchieved = (data as BaseShopDealCountAchievement).CheckAchievement();
                CheckNoticeEffect(isAchieved, data);
            }
        }
    }

    /// <summary>
    /// Evaluates still-closed MercenaryEntriedCount achievements through BaseEntryCountAchievement.
    /// </summary>
    public void CheckMercenaryEntriedCount()
    {
        foreach (BaseAchievementData data in _achievementDataList)
        {
            if (data.type == AchievementType.MercenaryEntriedCount && data.achievementState == AchievementStateType.Close)
            {
                AchievementStateType isAchieved = (data as BaseEntryCountAchievement).CheckAchievement();
                CheckNoticeEffect(isAchieved, data);
            }
        }
    }

    /// <summary>
    /// Evaluates still-closed MonsterKillCount achievements.
    /// </summary>
    public void CheckMonsterKillCount()
    {
        foreach (BaseAchievementData data in _achievementDataList)
        {
            if (data.type == AchievementType.MonsterKillCount && data.achievementState == AchievementStateType.Close)
            {
                AchievementStateType isAchieved = (data as BaseMonsterKillCountAchievement).CheckAchievement();
                CheckNoticeEffect(isAchieved, data);
            }
        }
    }

    /// <summary>
    /// Evaluates still-closed GoldAcquisition achievements.
    /// </summary>
    public void CheckGoldAcquisition()
    {
        foreach (BaseAchievementData data in _achievementDataList)
        {
            if (data.type == AchievementType.GoldAcquisition && data.achievementState == AchievementStateType.Close)
            {
                AchievementStateType isAchieved = (data as BaseGoldAcquisitionAchievement).CheckAchievement();
                CheckNoticeEffect(isAchieved, data);
            }
        }
    }

    /// <summary>
    /// Evaluates still-closed GoldUse achievements.
    /// </summary>
    public void CheckGoldUse()
    {
        foreach (BaseAchievementData data in _achievementDataList)
        {
            if (data.type == AchievementType.GoldUse && data.achievementState == AchievementStateType.Close)
            {
                AchievementStateType isAchieved = (data as BaseGoldUseAchievement).CheckAchievement();
                CheckNoticeEffect(isAchieved, data);
            }
        }
    }

    /// <summary>
    /// Passes the caller's mercenary array unchanged to each AttackSameMonster achievement, which
    /// decides from it.
    /// </summary>
    public void CheckAttackSameMonster(CharacterBehaviorController[] slotMercenaries)
    {
        foreach (BaseAchievementData data in _achievementDataList)
        {
            if (data.type == AchievementType.AttackSameMonster && data.achievementState == AchievementStateType.Close)
            {
                AchievementStateType isAchieved = (data as BaseAttackingSameMonsterAchievement).CheckAchievement(slotMercenaries);
                CheckNoticeEffect(isAchieved, data);
            }
        }
    }

    /// <summary>
    /// The used skill's id goes to each SkillUseCount achievement; each achievement decides whether
    /// that skill is one it tracks.
    /// </summary>
    public void CheckSkillUseCount(ActiveSkillId skillId)
    {
        foreach (BaseAchievementData data in _achievementDataList)
        {
            if (data.type == AchievementType.SkillUseCount && data.achievementState == AchievementStateType.Close)
            {
                AchievementStateType isAchieved = (data as BaseSkillUseCountAchievement).CheckAchievement(skillId);
                CheckNoticeEffect(isAchieved, data);
            }
        }
    }

    /// <summary>
    /// Evaluates still-closed PlayTime achievements.
    /// </summary>
    public void CheckPlayTime()
    {
        foreach (BaseAchievementData data in _achievementDataList)
        {
            if (data.type == AchievementType.PlayTime && data.achievementState == AchievementStateType.Close)
            {
                AchievementStateType isAchieved = (data as BasePlayTimeAchievement).CheckAchievement();
                CheckNoticeEffect(isAchieved, data);
            }
        }
    }

    /// <summary>
    /// The killed character's type is forwarded so each BossKillCount achievement can judge the
    /// kill.
    /// </summary>
    public void CheckBossKillCount(CharacterType characterType)
    {
        foreach (BaseAchievementData data in _achievementDataList)
        {
            if (data.type == AchievementType.BossKillCount && data.achievementState == AchievementStateType.Close)
            {
                AchievementStateType isAchieved = (data as BaseBossKillCountAchievement).CheckAchievement(characterType);
                CheckNoticeEffect(isAchieved, data);
            }
        }
    }

    /// <summary>
    /// Evaluates still-closed LevelUp achievements.
    /// </summary>
    public void CheckLevelUp()
    {
        foreach (BaseAchievementData data in _achievementDataList)
        {
            if (data.type == AchievementType.LevelUp && data.achievementState == AchievementStateType.Close)
            {
                AchievementStateType isAchieved = (data as BaseLevelUpAchievement).CheckAchievement();
                CheckNoticeEffect(isAchieved, data);
            }
        }
    }

    /// <summary>
    /// Evaluates still-closed GameClearCount achievements.
    /// </summary>
    public void CheckGameClearCount()
    {
        foreach (BaseAchievementData data in _achievementDataList)
        {
            if (data.type == AchievementType.GameClearCount && data.achievementState == AchievementStateType.Close)
            {
                AchievementStateType isAchieved = (data as BaseGameClearCountAchievement).CheckAchievement();
                CheckNoticeEffect(isAchieved, data);
            }
        }
    }

    /// <summary>
    /// Evaluates still-closed AllStageClear achievements through BaseAllStageCleartAchievement.
    /// </summary>
    public void CheckAllStageClear()
    {
        foreach (BaseAchievementData data in _achievementDataList)
        {
            if (data.type == AchievementType.AllStageClear && data.achievementState == AchievementStateType.Close)
            {
                AchievementStateType isAchieved = (data as BaseAllStageCleartAchievement).CheckAchievement();
                CheckNoticeEffect(isAchieved, data);
            }
        }
    }

    /// <summary>
    /// Counts every achievement that is no longer Close, then hands that one number to each closed
    /// AchievementCount achievement. Because the count is taken before the second loop, one
    /// unlocked in this pass is not counted by the others until the next call. ShowNotice makes
    /// that next call before each notice.
    /// </summary>
    public void CheckAchievementCount()
    {
        int achievedAchievementCount = 0;
        foreach (BaseAchievementData data in _achievementDataList)
        {
            if (data.achievementState != AchievementStateType.Close)
            {
                achievedAchievementCount++;
            }
        }

        foreach (BaseAchievementData data in _achievementDataList)
        {
            if (data.type == AchievementType.AchievementCount && data.achievementState == AchievementStateType.Close)
            {
                AchievementStateType isAchieved = (data as BaseAchievementCountAchievement).CheckAchievement(achievedAchievementCount);
                CheckNoticeEffect(isAchieved, data);
            }
        }
    }

    /// <summary>
    /// Evaluates still-closed BuildingVisitCount achievements.
    /// </summary>
    public void CheckBuildingVisitCount()
    {
        foreach (BaseAchievementData data in _achievementDataList)
        {
            if (data.type == AchievementType.BuildingVisitCount && data.achievementState == AchievementStateType.Close)
            {
                AchievementStateType isAchieved = (data as BaseBuildingVisitCountAchievement).CheckAchievement();
                CheckNoticeEffect(isAchieved, data);
            }
        }
    }

    /// <summary>
    /// Evaluates still-closed SpecialEntry achievements.
    /// </summary>
    public void CheckSpecialEntry()
    {
        foreach (BaseAchievementData data in _achievementDataList)
        {
            if (data.type == AchievementType.SpecialEntry && data.achievementState == AchievementStateType.Close)
            {
                AchievementStateType isAchieved = (data as BaseSpecialEntryAchievement).CheckAchievement();
                CheckNoticeEffect(isAchieved, data);
            }
        }
    }

    /// <summary>
    /// Evaluates still-closed HiredCount achievements.
    /// </summary>
    public void CheckHiredCount()
    {
        foreach (BaseAchievementData data in _achievementDataList)
        {
            if (data.type == AchievementType.HiredCount && data.achievementState == AchievementStateType.Close)
            {
                AchievementStateType isAchieved = (data as BaseHiredCountAchievement).CheckAchievement();
                CheckNoticeEffect(isAchieved, data);
            }
        }
    }

    /// <summary>
    /// Forwards both the effect type and the time value, so one call can serve ConditionEffectTime
    /// achievements for different effect types.
    /// </summary>
    public void CheckConditionEffectTime(ConditionEffectType effectType, int time)
    {
        foreach (BaseAchievementData data in _achievementDataList)
        {
            if (data.type == AchievementType.ConditionEffectTime && data.achievementState == AchievementStateType.Close)
            {
                AchievementStateType isAchieved = (data as BaseConditionEffectTimeAchievement).CheckAchievement(effectType, time);
                CheckNoticeEffect(isAchieved, data);
            }
        }
    }

    /// <summary>
    /// Evaluates still-closed StealCurrency achievements.
    /// </summary>
    public void CheckStealCurrency()
    {
        foreach (BaseAchievementData data in _achievementDataList)
        {
            if (data.type == AchievementType.StealCurrency && data.achievementState == AchievementStateType.Close)
            {
                AchievementStateType isAchieved = (data as BaseStealCurrencyAchievement).CheckAchievement();
                CheckNoticeEffect(isAchieved, data);
            }
        }
    }

    /// <summary>
    /// The entry array is passed as given to each SpecialClear achievement.
    /// </summary>
    public void CheckSpecialClear(CharacterBehaviorController[] entry)
    {
        foreach (BaseAchievementData data in _achievementDataList)
        {
            if (data.type == AchievementType.SpecialClear && data.achievementState == AchievementStateType.Close)
            {
                AchievementStateType isAchieved = (data as BaseSpecialClearAchievement).CheckAchievement(entry);
                CheckNoticeEffect(isAchieved, data);
            }
        }
    }

    /// <summary>
    /// Each SpecialEquipment achievement inspects the given character's data.
    /// </summary>
    public void CheckSpecialEquipment(BaseCharacterData characterData)
    {
        foreach (BaseAchievementData data in _achievementDataList)
        {
            if (data.type == AchievementType.SpecialEquipment && data.achievementState == AchievementStateType.Close)
            {
                AchievementStateType isAchieved = (data as BaseSpecialEquipmentAchievement).CheckAchievement(characterData);
                CheckNoticeEffect(isAchieved, data);
            }
        }
    }

    /// <summary>
    /// Evaluates still-closed ItemCollection achievements.
    /// </summary>
    public void CheckItemCollection()
    {
        foreach (BaseAchievementData data in _achievementDataList)
        {
            if (data.type == AchievementType.ItemCollection && data.achievementState == AchievementStateType.Close)
            {
                AchievementStateType isAchieved = (data as BaseItemCollectionAchievement).CheckAchievement();
                CheckNoticeEffect(isAchieved, data);
            }
        }
    }

    /// <summary>
    /// The caller supplies the current kill count directly; each Arena02KillCount achievement
    /// checks it.
    /// </summary>
    public void CheckArena02KillCount(int currentKillCount)
    {
        foreach (BaseAchievementData data in _achievementDataList)
        {
            if (data.type == AchievementType.Arena02KillCount && data.achievementState == AchievementStateType.Close)
            {
                AchievementStateType isAchieved = (data as BaseArena02KillCountAchievement).CheckAchievement(currentKillCount);
                CheckNoticeEffect(isAchieved, data);
            }
        }
    }
}
