/*
 * Tracks achievements whose state is stored in GameManager's common save data and whose progress
 * is reported to GameCenterAdaptor. Each concrete class's Init fills in its id, title key and
 * reward, and sometimes a threshold. It then initialises its serialized reward and calls base.Init
 * last, which loads the saved state for that id, so _id must be assigned before it. State moves
 * from Close to Clear in CheckCount once a count reaches _checkCount, and from Clear to Reward in
 * GetReward, which applies the reward. Every state change is written back through
 * GameManager.SetAchievementState.
 */
using UnityEngine;

/// <summary>
/// Abstract root for every achievement: it holds the shared state fields, the reward and the
/// localized text lookups, and leaves only GetDescription to subclasses.
/// </summary>
public abstract class BaseAchievementData {

    /// <summary>
    /// _name and _point carry SerializeField and so come from Unity-serialized data; the
    /// non-serialized fields below are filled in code by Init.
    /// </summary>
    [SerializeField]
    protected string _name;
    [SerializeField]
    protected int _point;
    /// <summary>
    /// _id is cast to int and used as an index into commonSaveData._achievements, so it must be a
    /// valid index before Init or Reset runs.
    /// </summary>
    protected AchievementId _id;
    protected AchievementType _type;
    /// <summary>
    /// Cached copy of the saved state: Init and Reset load it, CheckCount and GetReward change it,
    /// and each change is pushed back to GameManager.
    /// </summary>
    protected AchievementStateType _achievementState;
    /// <summary>
    /// Refers to the subclass's serialized reward only after the subclass Init has run; before that
    /// it is null, and rewardDescription or GetReward would throw NullReferenceException.
    /// </summary>
    protected BaseAchievementReward _baseReward;
    protected string _titleKey;

    public int point { get { return _point; } }
    public AchievementId id { get { return _id; } }
    public AchievementType type { get { return _type; } }
    /// <summary>
    /// The text is fetched from TextManager on every read rather than cached, so it always reflects
    /// what TextManager returns at that moment.
    /// </summary>
    public string title { get { return TextManager.GetText(_titleKey); } }
    /// <summary>
    /// Delegates to the subclass's GetDescription, which in the concrete classes here returns
    /// TextManager text for the title key with "_D" appended.
    /// </summary>
    public string description { get { return GetDescription(); } }
    public string rewardDescription { get { return _baseReward.description; } }
    public AchievementStateType achievementState { get { return _achievementState; } }

    public BaseAchievementReward baseReward { get { return _baseReward; } }

    protected abstract string GetDescription();

    public virtual void ReleaseSelf()
    {
        // The reward is released only when one was set. Subclasses call this first and then null
        // their own _reward field, so both references to the reward end up dropped.
        if (_baseReward != null)
        {
            _baseReward.ReleaseSelf();
        }
        _titleKey = null;
    }

    /// <summary>
    /// Base step of the Init chain; subclasses call it after setting _id, so the save slot read
    /// here belongs to the right achievement.
    /// </summary>
    public virtual void Init()
    {
        _achievementState = GameManager.instance.commonSaveData._achievements[(int)_id];
        // A serialized point of 0 or a negative value is raised to 1, so point is never below 1
        // after Init.
        if (_point < 1)
        {
            _point = 1;
        }
    }

    /// <summary>
    /// Reloads only the cached state from commonSaveData, leaving _point, the reward and the
    /// threshold untouched, so the object matches whatever the save data currently holds.
    /// </summary>
    public void Reset()
    {
        _achievementState = GameManager.instance.commonSaveData._achievements[(int)_id];
    }

    /// <summary>
    /// Acts only in Clear: a Close achievement (not yet earned) and a Reward achievement (already
    /// collected) are ignored, so repeated calls cannot apply the reward twice.
    /// </summary>
    public void GetReward()
    {
        if (_achievementState == AchievementStateType.Clear)
        {
            // The cached state becomes Reward before ApplyReward runs, and the new state is saved
            // through GameManager only after the reward has been applied.
            _achievementState = AchievementStateType.Reward;
            _baseReward.ApplyReward();

            GameManager.instance.SetAchievementState(_id, _achievementState);
        }
    }
}

/// <summary>
/// Adds a numeric threshold to the base: an achievement clears when a supplied count reaches
/// _checkCount.
/// </summary>
public abstract class BaseCountAchievement : BaseAchievementData
{
    [SerializeField]
    protected int _checkCount;

    public override void Init()
    {
        // A threshold of 0 or below becomes 1 before base.Init, so the progress division in
        // CheckCount always has a positive divisor.
        if (_checkCount <= 0)
        {
            _checkCount = 1;
        }
        base.Init();
    }
    /// <summary>
    /// Evaluates progress only while the state is Close; once it is Clear or Reward, nothing is
    /// recomputed or reported and the cached state is returned unchanged.
    /// </summary>
    protected AchievementStateType CheckCount(int currentCount)
    {
        if (_achievementState == AchievementStateType.Close)
        {
            // Reaching the threshold exactly is enough to clear. The Clear state is saved at once,
            // and the progress line below still runs in the same call.
            if (currentCount >= _checkCount)
            {
                _achievementState = AchievementStateType.Clear;
                GameManager.instance.SetAchievementState(_id, _achievementState);
            }

            // Float arithmetic avoids integer overflow and truncation: with _checkCount 65, a
            // count of 13 gives 13 * 100 / 65 = 20, and 65 gives 100. The value is not capped, so
            // 80 of 65 gives about 123.
            float currentProgress = currentCount * 100f / _checkCount;
            GameCenterAdaptor.instance.UpdateAchievement(_id, currentProgress);
        }

        return _achievementState;
    }
}

/// <summary>
/// Serializable lets Unity store this object, including its _reward and inherited serialized
/// fields, inside a serialized field of a component or asset.
/// </summary>
[System.Serializable]
public sealed class AchievementCountAch01 : BaseAchievementCountAchievement
{
    [SerializeField]
    CurrencyReward _reward;

    public override void Init()
    {
        // Overwrites any serialized threshold with 65 before base.Init, so the Inspector value has
        // no effect for this achievement.
        _checkCount = 65;
        _id = AchievementId.AchievementCountAch01;
        _titleKey = "AchievementCountAch01";
        // _baseReward aliases the serialized _reward, so the base members rewardDescription,
        // GetReward and ReleaseSelf reach it without knowing its concrete type.
        _baseReward = _reward;
        _reward.Init();
        // Called last because it reads the save slot for the _id assigned above.
        base.Init();
    }

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();
        // Runs after base.ReleaseSelf, which still needs the reward through _baseReward to release
        // it.
        _reward = null;
    }

    protected override string GetDescription()
    {
        return TextManager.GetText("AchievementCountAch01_D");
    }
}

[System.Serializable]
public sealed class AllStageClearAch01 : BaseAllStageCleartAchievement
{
    [SerializeField]
    CurrencyReward _reward;

    public override void Init()
    {
        // No threshold or description is set here; both are left to the base class.
        _id = AchievementId.AllStageClearAch01;
        _titleKey = "AllStageClearAch01";
        _baseReward = _reward;
        _reward.Init();
        base.Init();
    }

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();
        _reward = null;
    }

    protected override string GetDescription()
    {
        return TextManager.GetText("AllStageClearAch01_D");
    }
}

[System.Serializable]
public sealed class AstarothKillCountAch01 : BaseAstarothKillCountAchievement
{
    [SerializeField]
    CurrencyReward _reward;

    public override void Init()
    {
        _id = AchievementId.AstarothKillCountAch01;
        _titleKey = "AstarothKillCountAch01";
        _baseReward = _reward;
        _reward.Init();
        base.Init();
    }

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();
        _reward = null;
    }
}

[System.Serializable]
public sealed class AttackingSameMonsterAch01 : BaseAttackingSameMonsterAchievement
{
    [SerializeField]
    CurrencyReward _reward;

    public override void Init()
    {
        _id = AchievementId.AttackingSameMonsterAch01;
        _titleKey = "AttackingSameMonsterAch01";
        _baseReward = _reward;
        _reward.Init();
        base.Init();
    }

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();
        _reward = null;
    }

    protected override string GetDescription()
    {
        return TextManager.GetText("AttackingSameMonsterAch01_D");
    }
}

[System.Serializable]
public sealed class EntryCountAch01 : BaseEntryCountAchievement
{
    [SerializeField]
    CurrencyReward _reward;

    public override void Init()
    {
        // Threshold fixed at 4 in code, replacing any serialized value.
        _checkCount = 4;
        _id = AchievementId.EntryCountAch01;
        _titleKey = "EntryCountAch01";
        _baseReward = _reward;
        _reward.Init();
        base.Init();
    }

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();
        _reward = null;
    }

    protected override string GetDescription()
    {
        return TextManager.GetText("EntryCountAch01_D");
    }
}

[System.Serializable]
public sealed class GameClearCountAch01 : BaseGameClearCountAchievement
{
    /// <summary>
    /// The reward here is a SkillCoolTimeReward rather than a CurrencyReward, but it is still
    /// reached only through _baseReward.
    /// </summary>
    [SerializeField]
    SkillCoolTimeReward _reward;

    public override void Init()
    {
        _id = AchievementId.GameClearCountAch01;
        _titleKey = "GameClearCountAch01";
        _baseReward = _reward;
        _reward.Init();
        base.Init();
    }

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();
        _reward = null;
    }

    protected override string GetDescription()
    {
        return TextManager.GetText("GameClearCountAch01_D");
    }

    // 능력개방 n회클리어
    public override AchievementStateType CheckAchievement()
    {
        // Reads the clear count from common save data on each call. Because CheckCount is used,
        // progress is reported only while the achievement is still Close.
        int count = GameManager.instance.commonSaveData._scenarioClearCount;
        return CheckCount(count);
    }
}

[System.Serializable]
public sealed class GoldAcquisitionAch01 : BaseGoldAcquisitionAchievement
{
    [SerializeField]
    CurrencyReward _reward;

    public override void Init()
    {
        _id = AchievementId.GoldAcquisitionAch01;
        _titleKey = "GoldAcquisitionAch01";
        _baseReward = _reward;
        _reward.Init();
        base.Init();
    }

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();
        _reward = null;
    }
}

[System.Serializable]
public sealed class GoldUseAch01 : BaseGoldUseAchievement
{
    [SerializeField]
    CurrencyReward _reward;

    public override void Init()
    {
        _id = AchievementId.GoldUseAch01;
        _titleKey = "GoldUseAch01";
        _baseReward = _reward;
        _reward.Init();
        base.Init();
    }

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();
        _reward = null;
    }
}

[System.Serializable]
public sealed class HauresKillCountAch01 : BaseHauresKillCountAchievement
{
    [SerializeField]
    CurrencyReward _reward;

    public override void Init()
    {
        _id = AchievementId.HauresKillCountAch01;
        _titleKey = "HauresKillCountAch01";
        _baseReward = _reward;
        _reward.Init();
        base.Init();
    }

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();
        _reward = null;
    }
}

[System.Serializable]
public sealed class KalrieonKillCountAch01 : BaseKalrieonKillCountAchievement
{
    [SerializeField]
    CurrencyReward _reward;

    public override void Init()
    {
        _id = AchievementId.KalrieonKillCountAch01;
        _titleKey = "KalrieonKillCountAch01";
        _baseReward = _reward;
        _reward.Init();
        base.Init();
    }

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();
        _reward = null;
    }
}

[System.Serializable]
public sealed class LabolasKillCountAch01 : BaseLabolasKillCountAchievement
{
    [SerializeField]
    CurrencyReward _reward;

    public override void Init()
    {
        _id = AchievementId.LabolasKillCountAch01;
        _titleKey = "LabolasKillCountAch01";
        _baseReward = _reward;
        _reward.Init();
        base.Init();
    }

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();
        _reward = null;
    }
}

[System.Serializable]
public sealed class LevelUpAch01 : BaseLevelUpAchievement
{
    [SerializeField]
    CurrencyReward _reward;

    public override void Init()
    {
        _id = AchievementId.LevelUpAch01;
        _titleKey = "LevelUpAch01";
        _baseReward = _reward;
        _reward.Init();
        base.Init();
    }

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();
        _reward = null;
    }
}

[System.Serializable]
public sealed class LoseCountAch01 : BaseLoseCountAchievement
{
    [SerializeField]
    CurrencyReward _reward;

    public override void Init()
    {
        // With a threshold of 1, the first CheckCount call with a count of 1 or more clears it and
        // reports 1 * 100 / 1 = 100 progress.
        _checkCount = 1;
        _id = AchievementId.LoseCountAch01;
        _titleKey = "LoseCountAch01";
        _baseReward = _reward;
        _reward.Init();
        base.Init();
    }

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();
        _reward = null;
    }

    protected override string GetDescription()
    {
        return TextManager.GetText("LoseCountAch01_D");
    }
}

[System.Serializable]
public sealed class LoseCountAch02 : BaseLoseCountAchievement
{
    [SerializeField]
    CurrencyReward _reward;

    public override void Init()
    {
        // Unlike LoseCountAch01, this class assigns no threshold, so _checkCount keeps the value
        // it already had.
        _id = AchievementId.LoseCountAch02;
        _titleKey = "LoseCountAch02";
        _baseReward = _reward;
        _reward.Init();
        base.Init();
    }

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();
        _reward = null;
    }
}

[System.Serializable]
public sealed class MonsterKillCountAch01 : BaseMonsterKillCountAchievement
{
    [SerializeField]
    CurrencyReward _reward;

    public override void Init()
    {
        // MonsterKillCountAch01 to 07 share one base class and differ here only in id and title
        // key; none of them assigns a threshold of its own.
        _id = AchievementId.MonsterKillCountAch01;
        _titleKey = "MonsterKillCountAch01";
        _baseReward = _reward;
        _reward.Init();
        base.Init();
    }

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();
        _reward = null;
    }
}

[System.Serializable]
public sealed class MonsterKillCountAch02 : BaseMonsterKillCountAchievement
{
    [SerializeField]
    CurrencyReward _reward;

    public override void Init()
    {
        _id = AchievementId.MonsterKillCountAch02;
        _titleKey = "MonsterKillCountAch02";
        _baseReward = _reward;
        _reward.Init();
        base.Init();
    }

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();
        _reward = null;
    }
}

[System.Serializable]
public sealed class MonsterKillCountAch03 : BaseMonsterKillCountAchievement
{
    [SerializeField]
    CurrencyReward _reward;

    public override void Init()
    {
        _id = AchievementId.MonsterKillCountAch03;
        _titleKey = "MonsterKillCountAch03";
        _baseReward = _reward;
        _reward.Init();
        base.Init();
    }

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();
        _reward = null;
    }
}

[System.Serializable]
public sealed class MonsterKillCountAch04 : BaseMonsterKillCountAchievement
{
    [SerializeField]
    CurrencyReward _reward;

    public override void Init()
    {
        _id = AchievementId.MonsterKillCountAch04;
        _titleKey = "MonsterKillCountAch04";
        _baseReward = _reward;
        _reward.Init();
        base.Init();
    }

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();
        _reward = null;
    }
}

[System.Serializable]
public sealed class MonsterKillCountAch05 : BaseMonsterKillCountAchievement
{
    [SerializeField]
    CurrencyReward _reward;

    public override void Init()
    {
        _id = AchievementId.MonsterKillCountAch05;
        _titleKey = "MonsterKillCountAch05";
        _baseReward = _reward;
        _reward.Init();
        base.Init();
    }

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();
        _reward = null;
    }
}

[System.Serializable]
public sealed class MonsterKillCountAch06 : BaseMonsterKillCountAchievement
{
    [SerializeField]
    CurrencyReward _reward;

    public override void Init()
    {
        _id = AchievementId.MonsterKillCountAch06;
        _titleKey = "MonsterKillCountAch06";
        _baseReward = _reward;
        _reward.Init();
        base.Init();
    }

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();
        _reward = null;
    }
}

[System.Serializable]
public sealed class MonsterKillCountAch07 : BaseMonsterKillCountAchievement
{
    [SerializeField]
    CurrencyReward _reward;

    public override void Init()
    {
        // Same pattern as the other monster-kill achievements: the id must be set before base.Init
        // reads its save slot.
        _id = AchievementId.MonsterKillCountAch07;
        _titleKey = "MonsterKillCountAch07";
        _baseReward = _reward;
        _reward.Init();
        base.Init();
    }

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();
        _reward = null;
    }
}

[System.Serializable]
public sealed class OculusKillCountAch01 : BaseOculusKillCountAchievement
{
    [SerializeField]
    CurrencyReward _reward;

    public override void Init()
    {
        _id = AchievementId.OculusKillCountAch01;
        _titleKey = "OculusKillCountAch01";
        _baseReward = _reward;
        _reward.Init();
        base.Init();
    }

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();
        _reward = null;
    }
}

[System.Serializable]
public sealed class PlayTimeAch01 : BasePlayTimeAchievement
{
    [SerializeField]
    CurrencyReward _reward;

    public override void Init()
    {
        // PlayTimeAch01 and 02 differ only in id and title key; the shown code assigns neither of
        // them a threshold.
        _id = AchievementId.PlayTimeAch01;
        _titleKey = "PlayTimeAch01";
        _baseReward = _reward;
        _reward.Init();
        base.Init();
    }

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();
        _reward = null;
    }
}

[System.Serializable]
public sealed class PlayTimeAch02 : BasePlayTimeAchievement
{
    [SerializeField]
    CurrencyReward _reward;

    public override void Init()
    {
        _id = AchievementId.PlayTimeAch02;
        _titleKey = "PlayTimeAch02";
        _baseReward = _reward;
        _reward.Init();
        base.Init();
    }

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();
        _reward = null;
    }
}

[System.Serializable]
public sealed class RaumKillCountAch01 : BaseRaumKillCountAchievement
{
    [SerializeField]
    CurrencyReward _reward;

    public override void Init()
    {
        _id = AchievementId.RaumKillCountAch01;
        _titleKey = "RaumKillCountAch01";
        _baseReward = _reward;
        _reward.Init();
        base.Init();
    }

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();
        _reward = null;
    }
}

[System.Serializable]
public sealed class SanguisKillCountAch01 : BaseSanguisKillCountAchievement
{
    [SerializeField]
    CurrencyReward _reward;

    public override void Init()
    {
        _id = AchievementId.SanguisKillCountAch01;
        _titleKey = "SanguisKillCountAch01";
        _baseReward = _reward;
        _reward.Init();
        base.Init();
    }

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();
        _reward = null;
    }
}

[System.Serializable]
public sealed class ShopDealCountAch01 : BaseShopDealCountAchievement
{
    [SerializeField]
    CurrencyReward _reward;

    public override void Init()
    {
        // Threshold of 1, so a single counted shop deal is enough to clear it.
        _checkCount = 1;
        _id = AchievementId.ShopDealCountAch01;
        _titleKey = "ShopDealCountAch01";
        _baseReward = _reward;
        _reward.Init();
        base.Init();
    }

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();
        _reward = null;
    }

    protected override string GetDescription()
    {
        return TextManager.GetText("ShopDealCountAch01_D");
    }
}

[System.Serializable]
public sealed class SkillUseCountAch01 : BaseSkillUseCountAchievement
{
    [SerializeField]
    SkillCoolTimeReward _reward;

    public override void Init()
    {
        _id = AchievementId.SkillUseCountAch01;
        // _skillId is assigned with the id before base.Init, so it is already set when the base
        // initialisation runs.
        _skillId = ActiveSkillId.A061_HealWind;
        _titleKey = "SkillUseCountAch01";
        _baseReward = _reward;
        _reward.Init();
        // base.Init comes after the skill id, title key and reward are set, following the same
        // order as every other achievement.
        base.Init();
    }

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();
        _reward = null;
    }
}

[System.Serializable]
public sealed class SkillUseCountAch02 : BaseSkillUseCountAchievement
{
    [SerializeField]
    CurrencyReward _reward;

    public override void Init()
    {
        _id = AchievementId.SkillUseCountAch02;
        // Uses a different skill id from SkillUseCountAch01 and a CurrencyReward instead of a
        // SkillCoolTimeReward.
        _skillId = ActiveSkillId.A065_GodBlessing;
        _titleKey = "SkillUseCountAch02";
        _baseReward = _reward;
        _reward.Init();
        base.Init();
    }

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();
        _reward = null;
    }

    protected override string GetDescription()
    {
        return TextManager.GetText("SkillUseCountAch02_D");
    }
}

[System.Serializable]
public sealed class WinCountAch01 : BaseWinCountAchievement
{
    [SerializeField]
    CurrencyReward _reward;

    public override void Init()
    {
        // Threshold of 1, so the first counted win clears the achievement and reports 100
        // progress.
        _checkCount = 1;
        _id = AchievementId.WinCountAch01;
        _titleKey = "WinCountAch01";
        _baseReward = _reward;
        _reward.Init();
        base.Init();
    }

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();
        _reward = null;
    }

    /// <summary>
    /// The description key is the title key with "_D" appended, matching the convention of the
    /// other overrides.
    /// </summary>
    protected override string GetDescription()
    {
        return TextManager.GetText("WinCountAch01_D");
    }
}
