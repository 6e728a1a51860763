// Stand-in for the Flurry analytics plugin (CRFlurryManager): sessions and events are written to the log instead of being sent.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class CRFlurryManager : MonoBehaviour
{
	private static CRFlurryManager _instance = null;
	public static CRFlurryManager instance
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

	private bool _isInSession = false;
	private List<string> _timedEvents = new List<string>();

	void Awake()
	{
		DontDestroyOnLoad(transform.gameObject);
	}

	public static void CreateSingleInstance()
	{
		if (_instance == null)
		{
			GameObject go = GameObject.Find("CRFlurryManager");
			if (null == go)
			{
				go = new GameObject("CRFlurryManager", typeof(CRFlurryManager));
			}
			_instance = go.GetComponent<CRFlurryManager>();
		}
	}

	public void StartSession()
	{
		if (_isInSession)
		{
			return;
		}
		_isInSession = true;
		Debug.Log("Flurry: session start");
	}

	public void OnEndSession()
	{
		if (!_isInSession)
		{
			return;
		}
		_isInSession = false;
		_timedEvents.Clear();
		Debug.Log("Flurry: session end");
	}

	public void LogEvent(string eventName, bool isTimed)
	{
		LogEvent(eventName, null, isTimed);
	}

	public void LogEvent(string eventName, Dictionary<string, string> parameters)
	{
		LogEvent(eventName, parameters, false);
	}

	public void LogEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
	{
		StringBuilder line = new StringBuilder("Flurry: event ");
		line.Append(eventName);
		if (isTimed)
		{
			_timedEvents.Add(eventName);
			line.Append(" (timed)");
		}
		if (parameters != null)
		{
			foreach (KeyValuePair<string, string> pair in parameters)
			{
				line.Append(' ').Append(pair.Key).Append('=').Append(pair.Value);
			}
		}
		Debug.Log(line.ToString());
	}

	public void EndTimedEvent(string eventName)
	{
		if (_timedEvents.Remove(eventName))
		{
			Debug.Log("Flurry: event end " + eventName);
		}
	}
}
