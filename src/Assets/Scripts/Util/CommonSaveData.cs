/*
 * Holds the player-wide save: gold, Sefirah, achievement states, kill and activity counters, and
 * sound and language settings. The constructor stamps the current version from GameManager, so
 * GameManager.instance must exist first. UpdateData steps an older record forward to that version.
 */
using System;
using System.Xml.Serialization;

public class CommonSaveData {

	public int _version;

	public int _ownGolds;
	public int _ownSefirahs;

	public AchievementStateType[] _achievements;

	public int _monsterKill;
	public int _kalrieonKill;
	public int _raumKill;
	public int _sanguisKill;
	public int _labolsKill;
	public int _hauresKill;
	public int _astarothKill;
	public int _oculusKill;
	public int _inannaKill;

	public int _healWindCount;
	public int _invisibleSwordCount;

	public int _goldUsingCount;
	public int _merchantDealCount;
	public int _pubVisitCount;
	public int _stealGold;
	public int _loseCount;
	public int _scenarioClearCount;
	public int _inannaScenarioClearCount;
	public int _arena02ClearCount;
	public int _arena02BestKillCount;
	public float _totalPlayTime; //sec

	public OnOffType _sound;
	public OnOffType _music;
	public OnOffType _touchHelper;
	public OnOffType m_DamageView;
	public LanguageType _language;

	public CommonSaveData()
	{
		Init();
	}

	public void Init()
	{
		_version = GameManager.instance.commonSaveDataVersion;

		_ownGolds = 0;
		_ownSefirahs = 0;
		_achievements = new AchievementStateType[(int)AchievementId.Max];

		_sound = OnOffType.On;
		_music = OnOffType.On;
		_touchHelper = OnOffType.On;
		m_DamageView = OnOffType.On;
		_language = LanguageType.Default;
	}

	/// <summary>
	/// Only exact equality counts, so an older or a newer stored version both return false.
	/// </summary>
	public bool IsLastestVersion()
	{
		int gameVersion = GameManager.instance.commonSaveDataVersion;
		if(_version == gameVersion)
		    return true;
		return false;
	}

	public void UpdateData()
	{
		int version = _version;
		// Each case runs its own step and every later one: version 0 runs all three, and version 2
		// runs one.
		switch(version)
		{
			case 0:
				UpdateFromVersion0();
				UpdateFromVersion1();
				UpdateFromVersion2();
				break;
			case 1:
				UpdateFromVersion1();
				UpdateFromVersion2();
				break;
			case 2:
				UpdateFromVersion2();
				break;
			// An unknown version only logs an error and does not return, so the padding and the
			// version stamp below still run.
			default:
				CRLog.Error("Wrong CommonSaveData Version");
				break;
		}

		int achievementTot = (int)AchievementId.Max;
		// A shorter array grows and keeps its old states. For example, 10 saved entries with Max
		// 12 copies 0–9 and leaves 10–11 at the default. A longer array is kept as it is.
		if(_achievements == null || _achievements.Length < achievementTot)
		{
			AchievementStateType[] achievements = new AchievementStateType[achievementTot];
			if(_achievements != null)
			{
				for(int i=0, size=_achievements.Length; i<size; i++)
				    achievements[i] = _achievements[i];
			}
			_achievements = achievements;
		}

		// After this, IsLastestVersion returns true.
		UpdateVersion();
	}

	public void UpdateVersion()
	{
		_version = GameManager.instance.commonSaveDataVersion;
	}

	// 0 -> 1 : Added '_language' for supporting LanguageType
	private void UpdateFromVersion0()
	{
		_language = LanguageType.Default;
	}

	// 1 -> 2 : Added 'arena02BestKillCount'
	private void UpdateFromVersion1()
	{
		_arena02BestKillCount = 0;
	}

	// 2 -> 3 : Added 'personality' (nothing of it is kept here)
	private void UpdateFromVersion2()
	{
	}

	/// <summary>
	/// Drops every achievement state to the default, but leaves the counters and kill totals
	/// untouched.
	/// </summary>
	public void ResetAchievement()
	{
		_achievements = new AchievementStateType[(int)AchievementId.Max];
	}
}
