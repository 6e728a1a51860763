/*
 * Keeps one character's combat stats as layers and folds them into the values the rest of the game
 * reads. Serialized defaults plus per-level growth give the current-level values. Passive and
 * active (conditional) modifiers each add a flat part and a percent part, and characters with a
 * mercenary id also take the percentages held in CommonPassiveValue, which live outside this
 * object. The standard* properties sum the flat layers, and the total* properties scale that sum
 * by every percentage, recomputing it on each read. Init must run before the totals are used,
 * since it clears both modifier layers and copies the defaults into the current-level fields.
 * SetPassiveStatus and SetConditionalStatus then add an ability's value when applying it and
 * subtract the same value when removing it.
 */
using System;
using UnityEngine;

#region (전투, 상태 정보와 관련된 열거형, 클래스, 인터페이스들)

/// <summary>
/// Unity serializes only the [SerializeField] defaults and per-level growth of this class. Level,
/// experience, HP, the current-level values and every modifier field carry no attribute, so Init
/// and the setters fill them at runtime.
/// </summary>
[System.Serializable]
public class StatusData
{
    #region (상수)

    public const int DEFAULT_MELEE_RANGE_Y = 30;
    public const int DEFAULT_PROJECTILE_HALF_RANGE_X = 10;
    public const int DEFAULT_PROJECTILE_HALF_RANGE_Y = 5;
    /// <summary>
    /// Flat amount added to _defaultMov to give defaultRunMov; none of the total* values add it.
    /// </summary>
    public const int RUN_ADDITIVE_SPEED = 195;

    #endregion (상수)

    #region (멤버 변수)

    /// <summary>
    /// Set only by Init and copied by Clone; no stat calculation in this class reads it.
    /// </summary>
    private CharacterType _characterType;
    /// <summary>
    /// Set only by Init. Any value other than MercenaryId.None makes each percent-scaled total*
    /// property also add the matching CommonPassiveValue percentage.
    /// </summary>
    private MercenaryId _mercenaryId;

    private int _currentExp;

    /// <summary>
    /// Base values read from serialized data. Init copies Spd, Cri, CriMultiple, Mov, Range, Aggro
    /// and Recognition straight into the current-level fields. MaxHp, Atk and Def instead go
    /// through SetStatusByLevel, which adds the per-level growth.
    /// </summary>
    [SerializeField] private int _defaultMaxHp;
    [SerializeField] private int _defaultAtk;
    [SerializeField] private int _defaultDef;
    [SerializeField] private float _defaultSpd;
    [SerializeField] private int _defaultCri;
    [SerializeField] private float _defaultCriMultiple;
    [SerializeField] private int _defaultMov;
    [SerializeField] private int _defaultRange;
    [SerializeField] private int _defaultAggro;
    [SerializeField] private int _defaultRecognitionX;
    [SerializeField] private int _defaultRecognitionY;
    /// <summary>
    /// Not serialized; Init sets it to 1 / _defaultSpd, so it stays 0 on an object that has not
    /// been through Init.
    /// </summary>
    private float _defaultACPS;

    /// <summary>
    /// Growth for each level above 1, read only by SetStatusByLevel: level 1 gets none, and level 4
    /// gets three times this amount.
    /// </summary>
    [SerializeField] private int _perLevelupMaxHp;
    [SerializeField] private int _perLevelupAtk;
    [SerializeField] private int _perLevelupDef;

    /// <summary>
    /// Starts at 1; Init raises 0 or a negative level to 1 before computing the level stats.
    /// </summary>
    private int _level = 1;
    /// <summary>
    /// Current-level layer, the base of every standard* sum. MaxHp, Atk and Def are recomputed
    /// whenever level is set; the rest are written only by Init or by their public setters.
    /// </summary>
    private int _currentLevelMaxHp;
    private int _currentLevelAtk;
    private int _currentLevelDef;
    private float _currentLevelSpd;
    private int _currentLevelCri;
    private float _currentLevelCriMultiple; // Like (1 + 150%) ...
    private int _currentLevelMov;
    private int _currentLevelRange;
    private int _currentLevelAggro;
    private int _currentLevelRecognitionX;
    private int _currentLevelRecognitionY;

    /// <summary>
    /// Passive flat layer, changed by SetPassiveStatus and reset to zero by ClearPassiveStatus. The
    /// standard* properties add it to the current-level value.
    /// </summary>
    private int _passiveConstantMaxHp;
    private int _passiveConstantAtk;
    private int _passiveConstantDef;
    private float _passiveConstantSpd;
    private int _passiveConstantCri;
    private float _passiveConstantCriMultiple;
    private int _passiveConstantMov;
    private int _passiveConstantRange;

    /// <summary>
    /// Passive percent layer in whole percent points, so 30 means +30%. The total* properties sum
    /// it with the active and common percentages before scaling the standard value.
    /// </summary>
    private int _passivePercentMaxHp;
    private int _passivePercentAtk;
    private int _passivePercentDef;
    private int _passivePercentSpd;
    private int _passivePercentCri;
    private int _passivePercentCriMultiple;
    private int _passivePercentMov;
    private int _passivePercentRange;

    /// <summary>
    /// Active flat layer, changed by SetConditionalStatus and reset by ClearActiveStatus. Keeping
    /// it apart from the passive layer lets conditional effects be dropped without touching
    /// passives.
    /// </summary>
    private int _activeConstantMaxHp;
    private int _activeConstantAtk;
    private int _activeConstantDef;
    private float _activeConstantSpd;
    private int _activeConstantCri;
    private float _activeConstantCriMultiple;
    private int _activeConstantMov;
    private int _activeConstantRange;

    /// <summary>
    /// Active percent layer, in whole percent points like the passive one.
    /// </summary>
    private int _activePercentMaxHp;
    private int _activePercentAtk;
    private int _activePercentDef;
    private int _activePercentSpd;
    private int _activePercentCri;
    private int _activePercentCriMultiple;
    private int _activePercentMov;
    private int _activePercentRange;

    /// <summary>
    /// No maximum is enforced on it here. SetStatusByLevel fills it with the current-level max HP
    /// only while it is 0 or less, and the setter accepts any value.
    /// </summary>
    private int _currentHp;

    #endregion (멤버 변수)

    #region (복사 - 생성자)

    /// <summary>
    /// Copy used by Clone. It copies every instance field, so the copy keeps level, HP, experience
    /// and both modifier layers without re-running Init. The CommonPassiveValue percentages are not
    /// held by this object and are not copied.
    /// </summary>
    private StatusData(StatusData original)
    {
        this._characterType = original.characterType;
        this._mercenaryId = original.mercenaryId;

        this._currentExp = original.currentExp;

        this._level = original.level;
        // Fields are assigned directly rather than through the level property, so SetStatusByLevel
        // does not run during a copy and a non-positive HP is copied as it is.
        this._currentHp = original.currentHp;

        this._defaultMaxHp = original.defaultMaxHp;
        this._defaultAtk = original.defaultAtk;
        this._defaultDef = original.defaultDef;
        this._defaultSpd = original.defaultSpd;
        this._defaultCri = original.defaultCri;
        this._defaultCriMultiple = original.defaultCriMultiple;
        this._defaultMov = original.defaultMov;
        this._defaultRange = original.defaultRange;
        this._defaultAggro = original.defaultAggro;
        this._defaultRecognitionX = original.defaultRecognitionX;
        this._defaultRecognitionY = original.defaultRecognitionY;

        this._perLevelupMaxHp = original.perLevelupMaxHp;
        this._perLevelupAtk = original.perLevelupAtk;
        this._perLevelupDef = original.perLevelupDef;

        this._currentLevelAggro = original._currentLevelAggro;
        this._currentLevelRecognitionX = original._currentLevelRecognitionX;
        this._currentLevelRecognitionY = original._currentLevelRecognitionY;

        this._defaultACPS = original._defaultACPS;

        this._currentLevelMaxHp = original.currentLevelMaxHp;
        this._currentLevelAtk = original.currentLevelAtk;
        this._currentLevelDef = original.currentLevelDef;
        this._currentLevelSpd = original.currentLevelSpd;
        this._currentLevelCri = original.currentLevelCri;
        this._currentLevelCriMultiple = original.currentLevelCriMultiple;
        this._currentLevelMov = original.currentLevelMov;
        this._currentLevelRange = original.currentLevelRange;

        this._passiveConstantMaxHp = original.passiveConstantMaxHp;
        this._passiveConstantAtk = original.passiveConstantAtk;
        this._passiveConstantDef = original.passiveConstantDef;
        this._passiveConstantSpd = original.passiveConstantSpd;
        this._passiveConstantCri = original.passiveConstantCri;
        this._passiveConstantCriMultiple = original.passiveConstantCriMultiple;
        this._passiveConstantMov = original.passiveConstantMov;
        this._passiveConstantRange = original.passiveConstantRange;

        this._passivePercentMaxHp = original.passivePercentMaxHp;
        this._passivePercentAtk = original.passivePercentAtk;
        this._passivePercentDef = original.passivePercentDef;
        this._passivePercentSpd = original.passivePercentSpd;
        this._passivePercentCri = original.passivePercentCri;
        this._passivePercentCriMultiple = original.passivePercentCriMultiple;
        this._passivePercentMov = original.passivePercentMov;
        this._passivePercentRange = original.passivePercentRange;

        this._activeConstantMaxHp = original._activeConstantMaxHp;
        this._activeConstantAtk = original.activeConstantAtk;
        this._activeConstantDef = original.activeConstantDef;
        this._activeConstantSpd = original.activeConstantSpd;
        this._activeConstantCri = original.activeConstantCri;
        this._activeConstantCriMultiple = original.activeConstantCriMultiple;
        this._activeConstantMov = original.activeConstantMov;
        this._activeConstantRange = original.activeConstantRange;

        this._activePercentMaxHp = original.activePercentMaxHp;
        this._activePercentAtk = original.activePercentAtk;
        this._activePercentDef = original.activePercentDef;
        this._activePercentSpd = original.activePercentSpd;
        this._activePercentCri = original.activePercentCri;
        this._activePercentCriMultiple = original._activePercentCriMultiple;
        this._activePercentMov = original.activePercentMov;
        this._activePercentRange = original.activePercentRange;
    }

    #endregion (복사 - 생성자)

    #region (속성)

    public CharacterType characterType
    {
        get{ return this._characterType; }
    }

    public MercenaryId mercenaryId
    {
        get{ return this._mercenaryId; }
    }

    public int currentExp
    {
        get{ return this._currentExp; }
        set{ this._currentExp = value; }
    }

    public int currentHp
    {
        get{ return this._currentHp; }
        set{ this._currentHp = value; }
    }
    public int level
    {
        get{ return this._level; }
        // Setting level recomputes MaxHp, Atk and Def from the defaults at once, while Spd, Cri,
        // Mov, Range and the other current-level values stay as they are. Example: default Atk 50
        // with 5 per level, set to level 3, gives 50 + 2 * 5 = 60.
        set
        {
            this._level = value;
            this.SetStatusByLevel();
        }
    }

    public int defaultMaxHp
    {
        get{ return this._defaultMaxHp; }
    }

    public int defaultAtk
    {
        get{ return this._defaultAtk; }
    }

    public int defaultDef
    {
        get{ return this._defaultDef; }
    }

    public float defaultSpd
    {
        get{ return this._defaultSpd; }
    }

    public int defaultCri
    {
        get{ return this._defaultCri; }
    }

    public float defaultCriMultiple
    {
        get{ return this._defaultCriMultiple; }
    }

    public int defaultMov
    {
        get{ return this._defaultMov; }
    }

    public int defaultRunMov
    {
        // Ignores level, modifiers and percentages: a _defaultMov of 100 returns 100 + 195 = 295.
        get{ return this._defaultMov + StatusData.RUN_ADDITIVE_SPEED; }
    }

    public int defaultRange
    {
        get{ return this._defaultRange; }
    }

    public int defaultAggro
    {
        get{ return this._defaultAggro; }
    }

    public int defaultRecognitionX
    {
        get{ return this._defaultRecognitionX; }
    }

    public int defaultRecognitionY
    {
        get{ return this._defaultRecognitionY; }
    }

    public float defaultACPS
    {
        // Stays zero until Init computes it from _defaultSpd.
        get{ return this._defaultACPS; }
    }

    public int perLevelupMaxHp
    {
        get{ return this._perLevelupMaxHp; }
    }

    public int perLevelupAtk
    {
        get{ return this._perLevelupAtk; }
    }

    public int perLevelupDef
    {
        get{ return this._perLevelupDef; }
    }

    /// <summary>
    /// The current-level setters write straight to the field. Setting level later overwrites MaxHp,
    /// Atk and Def again, but Spd, Cri, CriMultiple, Mov and Range keep a written value until the
    /// next Init.
    /// </summary>
    public int currentLevelMaxHp
    {
        get{ return this._currentLevelMaxHp; }
        set{ this._currentLevelMaxHp = value; }
    }

    public int currentLevelAtk
    {
        get{ return this._currentLevelAtk; }
        set{ this._currentLevelAtk = value; }
    }

    public int currentLevelDef
    {
        get{ return this._currentLevelDef; }
        set{ this._currentLevelDef = value; }
    }

    public float currentLevelSpd
    {
        get{ return this._currentLevelSpd; }
        set{ this._currentLevelSpd = value; }
    }

    public int currentLevelCri
    {
        get{ return this._currentLevelCri; }
        set{ this._currentLevelCri = value; }
    }

    public float currentLevelCriMultiple
    {
        get{ return this._currentLevelCriMultiple; }
        set{ this._currentLevelCriMultiple = value; }
    }

    public int currentLevelMov
    {
        get{ return this._currentLevelMov; }
        set{ this._currentLevelMov = value; }
    }

    public int currentLevelRange
    {
        get{ return this._currentLevelRange; }
        set{ this._currentLevelRange = value; }
    }

    /// <summary>
    /// The passive and active setters replace the stored amount outright, whereas SetPassiveStatus
    /// and SetConditionalStatus add to it. If a setter writes while abilities are applied, a later
    /// removal subtracts from the new value.
    /// </summary>
    public int passiveConstantMaxHp
    {
        get{ return this._passiveConstantMaxHp; }
        set{ this._passiveConstantMaxHp = value; }
    }

    public int passiveConstantAtk
    {
        get{ return this._passiveConstantAtk; }
        set{ this._passiveConstantAtk = value; }
    }

    public int passiveConstantDef
    {
        get{ return this._passiveConstantDef; }
        set{ this._passiveConstantDef = value; }
    }

    public float passiveConstantSpd
    {
        get{ return this._passiveConstantSpd; }
        set{ this._passiveConstantSpd = value; }
    }

    public int passiveConstantCri
    {
        get{ return this._passiveConstantCri; }
        set{ this._passiveConstantCri = value; }
    }

    public float passiveConstantCriMultiple
    {
        get{ return this._passiveConstantCriMultiple; }
        set{ this._passiveConstantCriMultiple = value; }
    }

    public int passiveConstantMov
    {
        get{ return this._passiveConstantMov; }
        set{ this._passiveConstantMov = value; }
    }

    public int passiveConstantRange
    {
        get{ return this._passiveConstantRange; }
        set{ this._passiveConstantRange = value; }
    }

    public int passivePercentMaxHp
    {
        get{ return this._passivePercentMaxHp; }
        set{ this._passivePercentMaxHp = value; }
    }

    public int passivePercentAtk
    {
        get{ return this._passivePercentAtk; }
        set{ this._passivePercentAtk = value; }
    }

    public int passivePercentDef
    {
        get{ return this._passivePercentDef; }
        set{ this._passivePercentDef = value; }
    }

    public int passivePercentSpd
    {
        get{ return this._passivePercentSpd; }
        set{ this._passivePercentSpd = value; }
    }

    public int passivePercentCri
    {
        get{ return this._passivePercentCri; }
        set{ this._passivePercentCri = value; }
    }

    public int passivePercentCriMultiple
    {
        get{ return this._passivePercentCriMultiple; }
        set{ this._passivePercentCriMultiple = value; }
    }

    public int passivePercentMov
    {
        get{ return this._passivePercentMov; }
        set{ this._passivePercentMov = value; }
    }

    public int passivePercentRange
    {
        get{ return this._passivePercentRange; }
        set{ this._passivePercentRange = value; }
    }

    public int activeConstantMaxHp
    {
        get{ return this._activeConstantMaxHp; }
        set{ this._activeConstantMaxHp = value; }
    }

    public int activeConstantAtk
    {
        get{ return this._activeConstantAtk; }
        set{ this._activeConstantAtk = value; }
    }

    public int activeConstantDef
    {
        get{ return this._activeConstantDef; }
        set{ this._activeConstantDef = value; }
    }

    public float activeConstantSpd
    {
        get{ return this._activeConstantSpd; }
        set{ this._activeConstantSpd = value; }
    }

    public int activeConstantCri
    {
        get{ return this._activeConstantCri; }
        set{ this._activeConstantCri = value; }
    }

    public float activeConstantCriMultiple
    {
        get{ return this._activeConstantCriMultiple; }
        set{ this._activeConstantCriMultiple = value; }
    }

    public int activeConstantMov
    {
        get{ return this._activeConstantMov; }
        set{ this._activeConstantMov = value; }
    }

    public int activeConstantRange
    {
        get{ return this._activeConstantRange; }
        set{ this._activeConstantRange = value; }
    }

    public int activePercentMaxHp
    {
        get{ return this._activePercentMaxHp; }
        set{ this._activePercentMaxHp = value; }
    }

    public int activePercentAtk
    {
        get{ return this._activePercentAtk; }
        set{ this._activePercentAtk = value; }
    }

    public int activePercentDef
    {
        get{ return this._activePercentDef; }
        set{ this._activePercentDef = value; }
    }

    public int activePercentSpd
    {
        get{ return this._activePercentSpd; }
        set{ this._activePercentSpd = value; }
    }

    public int activePercentCri
    {
        get{ return this._activePercentCri; }
        set{ this._activePercentCri = value; }
    }

    public int activePercentCriMultiple
    {
        get{ return this._activePercentCriMultiple; }
        set{ this._activePercentCriMultiple = value; }
    }

    public int activePercentMov
    {
        get{ return this._activePercentMov; }
        set{ this._activePercentMov = value; }
    }

    public int activePercentRange
    {
        get{ return this._activePercentRange; }
        set{ this._activePercentRange = value; }
    }

    //(기준 스텟 속성)
    public int standardMaxHp
    {
        // Flat sum of the three layers, with no percentages and no clamp, so it can be zero or
        // negative. Example: current-level 140, passive +20 and active -10 give 150.
        get{ return this._currentLevelMaxHp + this._passiveConstantMaxHp + this._activeConstantMaxHp; }
    }

    public int standardAtk
    {
        get{ return this._currentLevelAtk + this._passiveConstantAtk + this._activeConstantAtk; }
    }

    public int standardDef
    {
        get{ return this._currentLevelDef + this._passiveConstantDef + this._activeConstantDef; }
    }

    public float standardSpd
    {
        get{ return this._currentLevelSpd + this._passiveConstantSpd + this._activeConstantSpd; }
    }

    public int standardCri
    {
        get{ return this._currentLevelCri + this._passiveConstantCri + this._activeConstantCri; }
    }

    public float standardCriMultiple
    {
        get{ return this._currentLevelCriMultiple + this._passiveConstantCriMultiple + this._activeConstantCriMultiple; }
    }

    public int standardMov
    {
        get{ return this._currentLevelMov + this._passiveConstantMov + this._activeConstantMov; }
    }

    public int standardRange
    {
        get{ return this._currentLevelRange + this._passiveConstantRange + this._activeConstantRange; }
    }

    public float standardACPS
    {
        // Reciprocal of standardSpd, so a standardSpd of 2 gives 0.5. This is float division, so a
        // standardSpd of 0 yields infinity instead of throwing.
        get{ return 1f / this.standardSpd; }
    }

    //================================================================================
    // 총합 스텟 속성
    public int totalMaxHp
    {
        get
        {
            // The CommonPassiveValue percentage counts only when the mercenary id is not None;
            // otherwise only this object's passive and active percentages apply.
            int commonPercent = 0;
            if (this._mercenaryId != MercenaryId.None) commonPercent = CommonPassiveValue.percentMaxHp;
            // Percent points are summed and turned into a factor. Standard 200 with passive 30,
            // active 20 and common 0 gives 200 * 1.5 = 300, and the int cast truncates toward
            // zero.
            int value = (int)(this.standardMaxHp * (1f + ((this._passivePercentMaxHp + this._activePercentMaxHp + commonPercent) * 0.01f)));
            // Floor of 1, so large negative percentages never give zero or negative max HP: 200 at
            // -100 computes 0 and returns 1.
            if (1 > value) value = 1;
            return value;
        }
    }

    public int totalAtk
    {
        get
        {
            int commonPercent = 0;
            if (this._mercenaryId != MercenaryId.None) commonPercent = CommonPassiveValue.percentAtk;
            // No lower clamp here: a percentage sum of -150 turns a standard attack of 100 into
            // -50.
            return (int)(this.standardAtk * (1f + ((this._passivePercentAtk + this._activePercentAtk + commonPercent) * 0.01f)));
        }
    }

    public int totalDef
    {
        get
        {
            int commonPercent = 0;
            if (this._mercenaryId != MercenaryId.None) commonPercent = CommonPassiveValue.percentDef;
            // Same formula as totalAtk, also without a clamp.
            return (int)(this.standardDef * (1f + ((this._passivePercentDef + this._activePercentDef + commonPercent) * 0.01f)));
        }
    }

    public float totalSpd
    {
        get
        {
            int commonPercent = 0;
            if (this._mercenaryId != MercenaryId.None) commonPercent = CommonPassiveValue.percentSpd;
            float value = 0f;
            // Percent points are not applied to Spd directly; the two branches below keep the
            // result positive for a positive standardSpd, whatever the percentage.
            float totalSpdPercent = this._passivePercentSpd + this._activePercentSpd + commonPercent;
            if (0f <= totalSpdPercent)
            {
                // A positive sum scales the reciprocal rate and inverts it back, which shortens
                // Spd. Example: standardSpd 2 at +25 gives 0.5 * 1.25 = 0.625, returned as 1 /
                // 0.625 = 1.6.
                float spd = this.standardACPS * (1f + totalSpdPercent * 0.01f);
                value = 1f / spd;
            }
            else
            {
                // A negative sum lengthens Spd directly by its absolute size: standardSpd 2 at -25
                // gives 2 * 1.25 = 2.5. A sum of -100 therefore doubles it rather than reaching
                // zero.
                value = this.standardSpd * (1f + (-(totalSpdPercent) * 0.01f));
            }

            return value;
        }
    }

    public int totalCri
    {
        get
        {
            int commonPercent = 0;
            if (this._mercenaryId != MercenaryId.None) commonPercent = CommonPassiveValue.percentCri;
            // Truncated to int with no clamp, so the result can exceed 100 or go below zero.
            return (int)(this.standardCri * (1f + ((this._passivePercentCri + this._activePercentCri + commonPercent) * 0.01f)));
        }
    }

    public float totalCriMultiple
    {
        get
        {
            int commonPercent = 0;
            if (this._mercenaryId != MercenaryId.None) commonPercent = CommonPassiveValue.percentCriMultiple;
            // Kept as float without truncation: standard 1.5 at +20 gives about 1.8.
            return this.standardCriMultiple * (1f + ((this._passivePercentCriMultiple + this._activePercentCriMultiple + commonPercent) * 0.01f));
        }
    }

    public int totalMov
    {
        get
        {
            int commonPercent = 0;
            if (this._mercenaryId != MercenaryId.None) commonPercent = CommonPassiveValue.percentMov;
            int movSPD = (int)(this.standardMov * (1f + ((this._passivePercentMov + this._activePercentMov + commonPercent) * 0.01f)));
            // Floor of 20 after truncation: standard 100 at -90 computes 10 and returns 20.
            // Negative flat modifiers cannot push the result lower either.
            if (20 > movSPD) movSPD = 20;
            return movSPD;
        }
    }

    public int totalRange
    {
        get
        {
            int commonPercent = 0;
            if (this._mercenaryId != MercenaryId.None) commonPercent = CommonPassiveValue.percentRange;
            // No clamp, so a large negative percentage sum can bring range to zero or below.
            return (int)(this.standardRange * (1f + ((this._passivePercentRange + this._activePercentRange + commonPercent) * 0.01f)));
        }
    }

    public int totalAggro
    {
        // Aggro and recognition have no modifier layers; these return the values Init copied from
        // the defaults.
        get{ return this._currentLevelAggro; }
    }

    public int totalRecognitionX
    {
        get{ return this._currentLevelRecognitionX; }
    }

    public int totalRecognitionY
    {
        get{ return this._currentLevelRecognitionY; }
    }

    //============================================================================================
    // UI용
    public float totalACPS
    {
        // Reciprocal counterpart of totalSpd, built from the same percent sum, so the two multiply
        // to 1 up to float rounding. Example: standardSpd 2 at -25 gives 1 / 2.5 = 0.4, and at +25
        // it gives 0.625.
        get
        {
            int commonPercent = 0;
            if (this._mercenaryId != MercenaryId.None) commonPercent = CommonPassiveValue.percentSpd;
            float value = 0f;
            float totalSpdPercent = this._passivePercentSpd + this._activePercentSpd + commonPercent;
            if (0f <= totalSpdPercent)
            {
                value = this.standardACPS * (1f + totalSpdPercent * 0.01f);
            }
            else
            {
                float spd = this.standardSpd * (1f + (-(totalSpdPercent) * 0.01f));
                value = 1f / spd;
            }

            return value;
        }
    }

    #endregion (속성)

    #region (외부 제공 메서드)

    public StatusData Clone()
    {
        // Returns a separate StatusData through the copy constructor. Every field is an enum or
        // number, so later changes to either object's layers do not reach the other.
        return new StatusData(this);
    }

    public void Init(int level, CharacterType type, MercenaryId id)
    {
        // Writes the field rather than the level property, so SetStatusByLevel runs only once,
        // inside the two-argument Init, after the level has been clamped.
        this._level = level;
        this.Init(type, id);
    }

    public void Init(CharacterType type, MercenaryId id)
    {
        this._characterType = type;
        this._mercenaryId = id;

        // Both modifier layers are cleared, so abilities applied before Init are dropped and have
        // to be applied again afterwards. CommonPassiveValue is not reset here.
        this.ClearActiveStatus();
        this.ClearPassiveStatus();

        // A level of 0 or below becomes 1 before the level stats are computed, which keeps the
        // (level - 1) growth factor from going negative.
        if (0 >= this._level) this._level = 1;
        // On a fresh object currentHp is 0, so this call also sets it to the new max HP and the
        // character starts at full health.
        this.SetStatusByLevel();

        // The remaining current-level values come straight from the defaults with no level growth,
        // replacing anything written through their setters earlier.
        this._currentLevelSpd = this._defaultSpd;
        this._currentLevelCri = this._defaultCri;
        this._currentLevelCriMultiple = this._defaultCriMultiple;
        this._currentLevelMov = this._defaultMov;
        this._currentLevelRange = this._defaultRange;
        this._currentLevelAggro = this._defaultAggro;
        this._currentLevelRecognitionX = this._defaultRecognitionX;
        this._currentLevelRecognitionY = this._defaultRecognitionY;

        // Computed from the raw default speed, not from the current-level or total value.
        this._defaultACPS = 1f / this._defaultSpd;
    }

    private void SetStatusByLevel()
    {
        // Linear growth from level 1: default 100 with 20 per level gives 100 + (3 - 1) * 20 = 140
        // at level 3.
        this._currentLevelMaxHp = this._defaultMaxHp + ((this._level - 1) * this._perLevelupMaxHp);
        this._currentLevelAtk = this._defaultAtk + ((this._level - 1) * this._perLevelupAtk);
        this._currentLevelDef = this._defaultDef + ((this._level - 1) * this._perLevelupDef);

        // A non-positive computed max HP, such as one from negative growth, is replaced by 100.
        if (0 >= this._currentLevelMaxHp) this._currentLevelMaxHp = 100; //(방어용 코드)
        // HP is refilled only when it is 0 or below. A living character keeps its current HP when
        // the level changes, even if the new max is lower.
        if (0 >= this._currentHp) this._currentHp = this._currentLevelMaxHp;
    }

    public void ClearActiveStatus()
    {
        // Resets every active flat and percent modifier to zero without touching passives or
        // CommonPassiveValue.
        this._activeConstantMaxHp = 0;
        this._activeConstantAtk = 0;
        this._activeConstantDef = 0;
        this._activeConstantSpd = 0f;
        this._activeConstantCri = 0;
        this._activeConstantCriMultiple = 0f;
        this._activeConstantMov = 0;
        this._activeConstantRange = 0;

        this._activePercentMaxHp = 0;
        this._activePercentAtk = 0;
        this._activePercentDef = 0;
        this._activePercentSpd = 0;
        this._activePercentCri = 0;
        this._activePercentCriMultiple = 0;
        this._activePercentMov = 0;
        this._activePercentRange = 0;
    }

    public void ClearPassiveStatus()
    {
        // Resets every passive flat and percent modifier to zero; the active layer and
        // CommonPassiveValue are left as they are.
        this._passiveConstantMaxHp = 0;
        this._passiveConstantAtk = 0;
        this._passiveConstantDef = 0;
        this._passiveConstantSpd = 0f;
        this._passiveConstantCri = 0;
        this._passiveConstantCriMultiple = 0f;
        this._passiveConstantMov = 0;
        this._passiveConstantRange = 0;

        this._passivePercentMaxHp = 0;
        this._passivePercentAtk = 0;
        this._passivePercentDef = 0;
        this._passivePercentSpd = 0;
        this._passivePercentCri = 0;
        this._passivePercentCriMultiple = 0;
        this._passivePercentMov = 0;
        this._passivePercentRange = 0;
    }

    // Adventure Phase에 진행하던 중 최대 HP가 변경되어야 할 때 사용
    public void AddDefaultMaxHp(int addedMaxHp)
    {
    }

    //(모든 패시브에 대한 적용과 해제를 연산한다.)
    public void SetPassiveStatus(PassiveAbility passiveAbility, bool isApplication, MercenaryId _mercenaryId)
    {
        // Only Status and DefaultStatus abilities change stats here; any other ability type
        // returns with no effect.
        if (PassiveAbilityType.Status != passiveAbility.abilityType && PassiveAbilityType.DefaultStatus != passiveAbility.abilityType) return;

        // Removal negates the same value, so applying and then removing one ability leaves every
        // field where it was. The int casts truncate toward zero both ways: 12.7 adds 12, and
        // removing it subtracts 12.
        float value = passiveAbility.applicationValue;
        if (!isApplication) value *= -1f;

        // Status types not listed in the switch are ignored.
        switch (passiveAbility.statusType)
        {
            case StatusType.MaxHp:
                // isWhole abilities change the CommonPassiveValue percentages, which reach every
                // character whose mercenary id is not None, whichever object applied them. On this
                // path only percent values change anything.
                if (passiveAbility.isWhole)
                {
                    if (ApplicationValueType.Percent == passiveAbility.applicationValueType)
                    {
                        CommonPassiveValue.percentMaxHp += (int)value;
                    }
                    else if (ApplicationValueType.Constant == passiveAbility.applicationValueType)
                    {
                    }
                }
                else
                {
                    // Other abilities go to this object's passive layer: percent values into
                    // _passivePercent* and constant values into _passiveConstant*.
                    if (ApplicationValueType.Percent == passiveAbility.applicationValueType)
                    {
                        this._passivePercentMaxHp += (int)value;
                    }
                    else if (ApplicationValueType.Constant == passiveAbility.applicationValueType)
                    {
                        this._passiveConstantMaxHp += (int)value;
                    }
                }
                break;
            case StatusType.Attack:
                if (passiveAbility.isWhole)
                {
                    if (ApplicationValueType.Percent == passiveAbility.applicationValueType)
                    {
                        CommonPassiveValue.percentAtk += (int)value;
                    }
                    else if (ApplicationValueType.Constant == passiveAbility.applicationValueType)
                    {
                    }
                }
                else
                {
                    if (ApplicationValueType.Percent == passiveAbility.applicationValueType)
                    {
                        this._passivePercentAtk += (int)value;
                    }
                    else if (ApplicationValueType.Constant == passiveAbility.applicationValueType)
                    {
                        this._passiveConstantAtk += (int)value;
                    }
                }
                break;
            // AttackSpeed percent points feed totalSpd and totalACPS, where positive points
            // shorten Spd.
            case StatusType.AttackSpeed:
                if (passiveAbility.isWhole)
                {
                    if (ApplicationValueType.Percent == passiveAbility.applicationValueType)
                    {
                        CommonPassiveValue.percentSpd += (int)value;
                    }
                    else if (ApplicationValueType.Constant == passiveAbility.applicationValueType)
                    {
                    }
                }
                else
                {
                    if (ApplicationValueType.Percent == passiveAbility.applicationValueType)
                    {
                        this._passivePercentSpd += (int)value;
                    }
                    else if (ApplicationValueType.Constant == passiveAbility.applicationValueType)
                    {
                        // The attack speed constant is added as a float without truncation, so a
                        // value such as 0.2 keeps its fraction; every other constant in this
                        // method is cast to int.
                        this._passiveConstantSpd += value;
                    }
                }
                break;
            case StatusType.Defense:
                if (passiveAbility.isWhole)
                {
                    if (ApplicationValueType.Percent == passiveAbility.applicationValueType)
                    {
                        CommonPassiveValue.percentDef += (int)value;
                    }
                    else if (ApplicationValueType.Constant == passiveAbility.applicationValueType)
                    {
                    }
                }
                else
                {
                    if (ApplicationValueType.Percent == passiveAbility.applicationValueType)
                    {
                        this._passivePercentDef += (int)value;
                    }
                    else if (ApplicationValueType.Constant == passiveAbility.applicationValueType)
                    {
                        this._passiveConstantDef += (int)value;
                    }
                }
                break;
            case StatusType.Range:
                if (passiveAbility.isWhole)
                {
                    if (ApplicationValueType.Percent == passiveAbility.applicationValueType)
                    {
                        CommonPassiveValue.percentRange += (int)value;
                    }
                    else if (ApplicationValueType.Constant == passiveAbility.applicationValueType)
                    {
                    }
                }
                else
                {
                    if (ApplicationValueType.Percent == passiveAbility.applicationValueType)
                    {
                        this._passivePercentRange += (int)value;
                    }
                    else if (ApplicationValueType.Constant == passiveAbility.applicationValueType)
                    {
                        this._passiveConstantRange += (int)value;
                    }
                }
                break;
            // MovingSpeed changes reach totalMov, which is floored at 20 however large a negative
            // value is applied.
            case StatusType.MovingSpeed:
                if (passiveAbility.isWhole)
                {
                    if (ApplicationValueType.Percent == passiveAbility.applicationValueType)
                    {
                        CommonPassiveValue.percentMov += (int)value;
                    }
                    else if (ApplicationValueType.Constant == passiveAbility.applicationValueType)
                    {
                    }
                }
                else
                {
                    if (ApplicationValueType.Percent == passiveAbility.applicationValueType)
                    {
                        this._passivePercentMov += (int)value;
                    }
                    else if (ApplicationValueType.Constant == passiveAbility.applicationValueType)
                    {
                        this._passiveConstantMov += (int)value;
                    }
                }

                break;
            case StatusType.CriticalChance:
                if (passiveAbility.isWhole)
                {
                    if (ApplicationValueType.Percent == passiveAbility.applicationValueType)
                    {
                        CommonPassiveValue.percentCri += (int)value;
                    }
                    else if (ApplicationValueType.Constant == passiveAbility.applicationValueType)
                    {
                    }
                }
                else
                {
                    if (ApplicationValueType.Percent == passiveAbility.applicationValueType)
                    {
                        this._passivePercentCri += (int)value;
                    }
                    else if (ApplicationValueType.Constant == passiveAbility.applicationValueType)
                    {
                        this._passiveConstantCri += (int)value;
                    }
                }
                break;
        }
    }

    public void SetConditionalStatus(PassiveAbility passiveAbility, bool isApplication)
    {
        // Accepts only Status abilities, unlike SetPassiveStatus, which also takes DefaultStatus.
        if (PassiveAbilityType.Status != passiveAbility.abilityType) return;

        // Same apply and remove symmetry as SetPassiveStatus, but non-whole values land in the
        // active layer, so ClearActiveStatus can drop them without affecting passives.
        float value = passiveAbility.applicationValue;
        if (!isApplication) value *= -1f;

        switch (passiveAbility.statusType)
        {
            case StatusType.MaxHp:
                // isWhole entries change the same CommonPassiveValue percentages as passives do,
                // so ClearActiveStatus does not undo them; only a matching call with isApplication
                // false reverses them.
                if (passiveAbility.isWhole)
                {
                    if (ApplicationValueType.Percent == passiveAbility.applicationValueType)
                    {
                        CommonPassiveValue.percentMaxHp += (int)value;
                    }
                    else if (ApplicationValueType.Constant == passiveAbility.applicationValueType)
                    {
                    }
                }
                else
                {
                    if (ApplicationValueType.Percent == passiveAbility.applicationValueType)
                    {
                        this._activePercentMaxHp += (int)value;
                    }
                    else if (ApplicationValueType.Constant == passiveAbility.applicationValueType)
                    {
                        this._activeConstantMaxHp += (int)value;
                    }
                }
                break;
            case StatusType.Attack:
                if (passiveAbility.isWhole)
                {
                    if (ApplicationValueType.Percent == passiveAbility.applicationValueType)
                    {
                        CommonPassiveValue.percentAtk += (int)value;
                    }
                    else if (ApplicationValueType.Constant == passiveAbility.applicationValueType)
                    {
                    }
                }
                else
                {
                    if (ApplicationValueType.Percent == passiveAbility.applicationValueType)
                    {
                        this._activePercentAtk += (int)value;
                    }
                    else if (ApplicationValueType.Constant == passiveAbility.applicationValueType)
                    {
                        this._activeConstantAtk += (int)value;
                    }
                }
                break;
            case StatusType.AttackSpeed:
                if (passiveAbility.isWhole)
                {
                    if (ApplicationValueType.Percent == passiveAbility.applicationValueType)
                    {
                        CommonPassiveValue.percentSpd += (int)value;
                    }
                    else if (ApplicationValueType.Constant == passiveAbility.applicationValueType)
                    {
                    }
                }
                else
                {
                    if (ApplicationValueType.Percent == passiveAbility.applicationValueType)
                    {
                        this._activePercentSpd += (int)value;
                    }
                    else if (ApplicationValueType.Constant == passiveAbility.applicationValueType)
                    {
                        // Float addition without truncation, as in the passive case.
                        this._activeConstantSpd += value;
                    }
                }
                break;
            case StatusType.Defense:
                if (passiveAbility.isWhole)
                {
                    if (ApplicationValueType.Percent == passiveAbility.applicationValueType)
                    {
                        CommonPassiveValue.percentDef += (int)value;
                    }
                    else if (ApplicationValueType.Constant == passiveAbility.applicationValueType)
                    {
                    }
                }
                else
                {
                    if (ApplicationValueType.Percent == passiveAbility.applicationValueType)
                    {
                        this._activePercentDef += (int)value;
                    }
                    else if (ApplicationValueType.Constant == passiveAbility.applicationValueType)
                    {
                        this._activeConstantDef += (int)value;
                    }
                }
                break;
            case StatusType.Range:
                if (passiveAbility.isWhole)
                {
                    if (ApplicationValueType.Percent == passiveAbility.applicationValueType)
                    {
                        CommonPassiveValue.percentRange += (int)value;
                    }
                    else if (ApplicationValueType.Constant == passiveAbility.applicationValueType)
                    {
                    }
                }
                else
                {
                    if (ApplicationValueType.Percent == passiveAbility.applicationValueType)
                    {
                        this._activePercentRange += (int)value;
                    }
                    else if (ApplicationValueType.Constant == passiveAbility.applicationValueType)
                    {
                        this._activeConstantRange += (int)value;
                    }
                }
                break;
            case StatusType.MovingSpeed:
                if (passiveAbility.isWhole)
                {
                    if (ApplicationValueType.Percent == passiveAbility.applicationValueType)
                    {
                        CommonPassiveValue.percentMov += (int)value;
                    }
                    else if (ApplicationValueType.Constant == passiveAbility.applicationValueType)
                    {
                    }
                }
                else
                {
                    if (ApplicationValueType.Percent == passiveAbility.applicationValueType)
                    {
                        this._activePercentMov += (int)value;
                    }
                    else if (ApplicationValueType.Constant == passiveAbility.applicationValueType)
                    {
                        this._activeConstantMov += (int)value;
                    }
                }

                break;
            // CriticalChance is the last handled type. Neither this method nor SetPassiveStatus
            // has a case for CriMultiple, so its layer fields change only through their setters.
            case StatusType.CriticalChance:
                if (passiveAbility.isWhole)
                {
                    if (ApplicationValueType.Percent == passiveAbility.applicationValueType)
                    {
                        CommonPassiveValue.percentCri += (int)value;
                    }
                    else if (ApplicationValueType.Constant == passiveAbility.applicationValueType)
                    {
                    }
                }
                else
                {
                    if (ApplicationValueType.Percent == passiveAbility.applicationValueType)
                    {
                        this._activePercentCri += (int)value;
                    }
                    else if (ApplicationValueType.Constant == passiveAbility.applicationValueType)
                    {
                        this._activeConstantCri += (int)value;
                    }
                }
                break;
        }
    }
    #endregion (외부 제공 메서드)
}
#endregion
