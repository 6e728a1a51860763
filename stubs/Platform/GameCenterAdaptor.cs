// Stand-in for the phone's sign-in and leaderboard plugin (GameCenterAdaptor, Google Play games on Android): never signed in;
// every call answers as an unavailable service does, and the reports it is handed are kept in memory.
using System.Collections.Generic;
using UnityEngine;

public class GameCenterAdaptor : MonoBehaviour
{
	private const string NOT_SIGNED_IN = "not signed in";

	private static GameCenterAdaptor _instance = null;
	public static GameCenterAdaptor instance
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

	private GameCenterListener _listener = null;
	public GameCenterListener listener
	{
		get { return _listener; }
		set { _listener = value; }
	}

	public bool isAvailableGameCenter { get { return false; } }

	private Dictionary<AchievementId, float> _achievements = new Dictionary<AchievementId, float>();
	private Dictionary<LeaderboradId, int> _scores = new Dictionary<LeaderboradId, int>();
	private byte[] _savedProgress = null;

	void Awake()
	{
		DontDestroyOnLoad(transform.gameObject);
	}

	public static void CreateSingleInstance()
	{
		if (_instance == null)
		{
			GameObject go = GameObject.Find("GameCenterAdaptor");
			if (null == go)
			{
				go = new GameObject("GameCenterAdaptor", typeof(GameCenterAdaptor));
			}
			_instance = go.GetComponent<GameCenterAdaptor>();
		}
	}

	public void Init()
	{
		if (_listener != null)
		{
			_listener.OnInitFailed(NOT_SIGNED_IN);
		}
	}

	public void UpdateAchievement(AchievementId id, float percent)
	{
		_achievements[id] = percent;
		if (_listener != null)
		{
			_listener.OnUpdateAchievementFailed(NOT_SIGNED_IN);
		}
	}

	public void UpdateScore(LeaderboradId id, int score)
	{
		_scores[id] = score;
		if (_listener != null)
		{
			_listener.OnUpdateScoreFailed(NOT_SIGNED_IN);
		}
	}

	// No leaderboard to show.
	public void ShowLeaderboard()
	{
	}

	public void SaveGameProgress(byte[] progress)
	{
		_savedProgress = progress;
		if (_listener != null)
		{
			_listener.OnUploadSaveDataFailed(NOT_SIGNED_IN);
		}
	}

	public void LoadLatestGameProgress()
	{
		if (_listener != null)
		{
			_listener.OnDownloadSaveDataFailed(NOT_SIGNED_IN);
		}
	}
}
