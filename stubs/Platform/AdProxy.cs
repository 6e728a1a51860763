// Stand-in for the phone's ad network plugin (AdProxy): no ads are shown; ad points cannot be loaded or spent, answered as failures through AdListener.
using System.Collections.Generic;
using UnityEngine;

public class AdProxy : MonoBehaviour
{
	private static AdProxy _instance = null;
	public static AdProxy instance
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

	private List<AdListener> _listeners = null;
	public List<AdListener> listeners { get { return _listeners; } }

	void Awake()
	{
		DontDestroyOnLoad(transform.gameObject);
		_listeners = new List<AdListener>(GetComponents<AdListener>());
	}

	public void ReleaseSelf()
	{
		if (_listeners != null)
		{
			_listeners.Clear();
			_listeners = null;
		}
		_instance = null;
	}

	public static void CreateSingleInstance()
	{
		if (_instance == null)
		{
			GameObject go = GameObject.Find("AdProxy");
			if (null == go)
			{
				go = new GameObject("AdProxy", typeof(AdListener), typeof(AdProxy));
			}
			_instance = go.GetComponent<AdProxy>();
		}
	}

	// There is no ad network to start.
	public void Init()
	{
	}

	public bool IsAdAvailable(SceneTypeForAd sceneType)
	{
		return false;
	}

	public void OpenAdSite(SceneTypeForAd sceneType)
	{
		Debug.Log("AdProxy: no ad site to open (" + sceneType + ")");
	}

	public void ShowBannerAd(SceneTypeForAd sceneType)
	{
	}

	public void HideBannerAd(SceneTypeForAd sceneType)
	{
	}

	public void RefreshBannerAd(SceneTypeForAd sceneType)
	{
	}

	// No points were ever earned.
	public int GetTotalPoint(SceneTypeForAd sceneType)
	{
		return 0;
	}

	public void LoadPoint(SceneTypeForAd sceneType)
	{
		foreach (AdListener listener in ListenersNow())
		{
			listener.FailToLoadPoint();
		}
	}

	public void SpendPoint(SceneTypeForAd sceneType, int point)
	{
		foreach (AdListener listener in ListenersNow())
		{
			listener.FailToSpendPoint();
		}
	}

	private AdListener[] ListenersNow()
	{
		if (_listeners == null)
		{
			return new AdListener[0];
		}
		return _listeners.ToArray();
	}
}
