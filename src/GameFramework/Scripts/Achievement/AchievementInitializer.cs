/*
 * Gathers the inspector-assigned achievement definitions into one list and initializes each of
 * them. Unity fills the 66 serialized fields; Awake creates the list, and Init appends every field
 * once, in declaration order, then calls Init on each entry in that same order. Other code reads
 * the result through achievementDataList, which is null before Awake and after OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class AchievementInitializer : MonoBehaviour
{
	/// <summary>
	/// Built only in Awake. The getter returns this same list object, so any caller that changes it
	/// changes it for every other reader.
	/// </summary>
	private List<BaseAchievementData> _achievementDataList;
	public List<BaseAchievementData> achievementDataList
	{
		get { return _achievementDataList; }
	}
	
	/// <summary>
	/// Each field holds one achievement definition set in the inspector. A field must also be added
	/// in Init, or it is never in the list and never initialized.
	/// </summary>
	[SerializeField] private WinCountAch01 _winCountAch01;
	[SerializeField] private LoseCountAch01 _loseCountAch01;
	[SerializeField] private LoseCountAch02 _loseCountAch02;
	[SerializeField] private ShopDealCountAch01 _shopDealCountAch01;
	[SerializeField] private BuildingVisitCountAch01 _buildingVisitCountAch01;
	[SerializeField] private EntryCountAch01 _entryCountAch01;
	[SerializeField] private SpecialEntryAch01 _specialEntryAch01;
	[SerializeField] private SpecialEntryAch02 _specialEntryAch02;
	[SerializeField] private SpecialEntryAch03 _specialEntryAch03;
	[SerializeField] private HiredCountAch01 _hiredCountAch01;
	[SerializeField] private MonsterKillCountAch01 _monsterKillCountAch01;
	[SerializeField] private MonsterKillCountAch02 _monsterKillCountAch02;
	[SerializeField] private MonsterKillCountAch03 _monsterKillCountAch03;
	[SerializeField] private MonsterKillCountAch04 _monsterKillCountAch04;
	[SerializeField] private MonsterKillCountAch05 _monsterKillCountAch05;
	[SerializeField] private MonsterKillCountAch06 _monsterKillCountAch06;
	[SerializeField] private MonsterKillCountAch07 _monsterKillCountAch07;
	[SerializeField] private MonsterKillCountAch08 _monsterKillCountAch08;
	[SerializeField] private MonsterKillCountAch09 _monsterKillCountAch09;
	[SerializeField] private GoldAcquisitionAch01 _goldAcquisitionAch01;
	[SerializeField] private GoldUseAch01 _goldUseAch01;
	[SerializeField] private AttackingSameMonsterAch01 _attackingSameMonsterAch01;
	[SerializeField] private ConditionEffectTimeAch01 _conditionEffectTimeAch01;
	[SerializeField] private SkillUseCountAch01 _skillUseCountAch01;
	[SerializeField] private SkillUseCountAch03 _skillUseCountAch03;
	[SerializeField] private StealCurrencyAch01 _stealCurrencyAch01;
	[SerializeField] private SkillUseCountAch02 _skillUseCountAch02;
	[SerializeField] private SpecialClearAch04 _specialClearAch04;
	[SerializeField] private PlayTimeAch01 _playTimeAch01;
	[SerializeField] private PlayTimeAch02 _playTimeAch02;
	[SerializeField] private KalrieonKillCountAch01 _kalrieonKillCountAch01;
	[SerializeField] private KalrieonKillCountAch02 _kalrieonKillCountAch02;
	[SerializeField] private SpecialClearAch01 _specialClearAch01;
	[SerializeField] private RaumKillCountAch01 _raumKillCountAch01;
	[SerializeField] private RaumKillCountAch02 _raumKillCountAch02;
	[SerializeField] private SpecialClearAch02 _specialClearAch02;
	[SerializeField] private SanguisKillCountAch01 _sanguisKillCountAch01;
	[SerializeField] private SanguisKillCountAch02 _sanguisKillCountAch02;
	[SerializeField] private SpecialClearAch03 _specialClearAch03;
	[SerializeField] private LabolasKillCountAch01 _labolasKillCountAch01;
	[SerializeField] private LabolasKillCountAch02 _labolasKillCountAch02;
	[SerializeField] private HauresKillCountAch01 _hauresKillCountAch01;
	[SerializeField] private HauresKillCountAch02 _hauresKillCountAch02;
	[SerializeField] private AstarothKillCountAch01 _astarothKillCountAch01;
	[SerializeField] private AstarothKillCountAch02 _astarothKillCountAch02;
	[SerializeField] private OculusKillCountAch01 _oculusKillCountAch01;
	[SerializeField] private OculusKillCountAch02 _oculusKillCountAch02;
	[SerializeField] private InannaKillCountAch01 _inannaKillCountAch01;
	[SerializeField] private InannaKillCountAch02 _inannaKillCountAch02;
	[SerializeField] private GameClearCountAch03 _gameClearCountAch03;
	[SerializeField] private Arena02KillCountAch01 _arena02KillCountAch01;
	[SerializeField] private Arena02KillCountAch02 _arena02KillCountAch02;
	[SerializeField] private LevelUpAch01 _levelUpAch01;
	[SerializeField] private LevelUpAch02 _levelUpAch02;
	[SerializeField] private GameClearCountAch01 _gameClearCountAch01;
	[SerializeField] private GameClearCountAch02 _gameClearCountAch02;
	[SerializeField] private SpecialEquipmentAch03 _specialEquipmentAch03;
	[SerializeField] private ItemCollectionAch01 _itemCollectionAch01;
	[SerializeField] private ItemCollectionAch02 _itemCollectionAch02;
	[SerializeField] private ItemCollectionAch03 _itemCollectionAch03;
	[SerializeField] private SpecialEquipmentAch01 _specialEquipmentAch01;
	[SerializeField] private SpecialEquipmentAch02 _specialEquipmentAch02;
	[SerializeField] private AllStageClearAch01 _allStageClearAch01;
	[SerializeField] private AchievementCountAch02 _achievementCountAch02;
	[SerializeField] private AchievementCountAch01 _achievementCountAch01;
	[SerializeField] private GoldAcquisitionAch02 _goldAcquisitionAch02;
	/// <summary>
	/// Creates the list before Init because Init appends to it. Components that read
	/// achievementDataList in their own Awake may see null, since Unity does not order Awake calls
	/// between objects unless script execution order is set.
	/// </summary>
	private void Awake()
	{
		_achievementDataList = new List<BaseAchievementData>();
		Init();
	}

	/// <summary>
	/// Clears the reference so readers after destruction get null instead of the old list; the
	/// achievement objects themselves are left alone.
	/// </summary>
	private void OnDestroy()
	{
		_achievementDataList = null;
	}

	/// <summary>
	/// Works in two passes: all entries are added first, then each entry's Init runs, so the whole
	/// list already exists when the first Init is called.
	/// </summary>
	private void Init()
	{
		// The order of these calls fixes each achievement's index in the list. For example,
		// _winCountAch01 is index 0 and _goldAcquisitionAch02 is index 65, and moving or removing
		// a line shifts every index after it. Fields are appended as they are, with no null check.
		_achievementDataList.Add(_winCountAch01);
		_achievementDataList.Add(_loseCountAch01);
		_achievementDataList.Add(_loseCountAch02);
		_achievementDataList.Add(_shopDealCountAch01);
		_achievementDataList.Add(_buildingVisitCountAch01);
		_achievementDataList.Add(_entryCountAch01);
		_achievementDataList.Add(_specialEntryAch01);
		_achievementDataList.Add(_specialEntryAch02);
		_achievementDataList.Add(_specialEntryAch03);
		_achievementDataList.Add(_hiredCountAch01);
		_achievementDataList.Add(_monsterKillCountAch01);
		_achievementDataList.Add(_monsterKillCountAch02);
		_achievementDataList.Add(_monsterKillCountAch03);
		_achievementDataList.Add(_monsterKillCountAch04);
		_achievementDataList.Add(_monsterKillCountAch05);
		_achievementDataList.Add(_monsterKillCountAch06);
		_achievementDataList.Add(_monsterKillCountAch07);
		_achievementDataList.Add(_monsterKillCountAch08);
		_achievementDataList.Add(_monsterKillCountAch09);
		_achievementDataList.Add(_goldAcquisitionAch01);
		_achievementDataList.Add(_goldUseAch01);
		_achievementDataList.Add(_attackingSameMonsterAch01);
		_achievementDataList.Add(_conditionEffectTimeAch01);
		_achievementDataList.Add(_skillUseCountAch01);
		_achievementDataList.Add(_skillUseCountAch03);
		_achievementDataList.Add(_stealCurrencyAch01);
		_achievementDataList.Add(_skillUseCountAch02);
		_achievementDataList.Add(_specialClearAch04);
		_achievementDataList.Add(_playTimeAch01);
		_achievementDataList.Add(_playTimeAch02);
		_achievementDataList.Add(_kalrieonKillCountAch01);
		_achievementDataList.Add(_kalrieonKillCountAch02);
		_achievementDataList.Add(_specialClearAch01);
		_achievementDataList.Add(_raumKillCountAch01);
		_achievementDataList.Add(_raumKillCountAch02);
		_achievementDataList.Add(_specialClearAch02);
		_achievementDataList.Add(_sanguisKillCountAch01);
		_achievementDataList.Add(_sanguisKillCountAch02);
		_achievementDataList.Add(_specialClearAch03);
		_achievementDataList.Add(_labolasKillCountAch01);
		_achievementDataList.Add(_labolasKillCountAch02);
		_achievementDataList.Add(_hauresKillCountAch01);
		_achievementDataList.Add(_hauresKillCountAch02);
		_achievementDataList.Add(_astarothKillCountAch01);
		_achievementDataList.Add(_astarothKillCountAch02);
		_achievementDataList.Add(_oculusKillCountAch01);
		_achievementDataList.Add(_oculusKillCountAch02);
		_achievementDataList.Add(_inannaKillCountAch01);
		_achievementDataList.Add(_inannaKillCountAch02);
		_achievementDataList.Add(_gameClearCountAch03);
		_achievementDataList.Add(_arena02KillCountAch01);
		_achievementDataList.Add(_arena02KillCountAch02);
		_achievementDataList.Add(_levelUpAch01);
		_achievementDataList.Add(_levelUpAch02);
		_achievementDataList.Add(_gameClearCountAch01);
		_achievementDataList.Add(_gameClearCountAch02);
		_achievementDataList.Add(_specialEquipmentAch03);
		_achievementDataList.Add(_itemCollectionAch01);
		_achievementDataList.Add(_itemCollectionAch02);
		_achievementDataList.Add(_itemCollectionAch03);
		_achievementDataList.Add(_specialEquipmentAch01);
		_achievementDataList.Add(_specialEquipmentAch02);
		_achievementDataList.Add(_allStageClearAch01);
		_achievementDataList.Add(_achievementCountAch02);
		_achievementDataList.Add(_achievementCountAch01);
		_achievementDataList.Add(_goldAcquisitionAch02);
		
		// The count is read once, and entries are initialized in list order from index 0 upward.
		var dataListCount = _achievementDataList.Count;
		for (var i = 0; i < dataListCount; i++)
		{
			_achievementDataList[i].Init();
		}
	}
}
