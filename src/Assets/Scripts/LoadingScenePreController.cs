/*
 * Shows the loading tip and, after one fixed-update wait, asks GameManager to load the next level,
 * started once from the first Update; pausing the app hides the loading-scene banner ad.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadingScenePreController : MonoBehaviour
{
	bool _once = false;
	
	void OnDestroy()
	{
		ReleaseSelf();
	}
	public void ReleaseSelf()
	{
	}
	
	void Update()
	{
		if( _once == false )
		{
			_once = true;
			StartCoroutine( LoadNextLevel() );
		}
	}
	void OnApplicationPause( bool isPause )
	{
		if (isPause)
		{
			AdProxy.instance.HideBannerAd(SceneTypeForAd.Loading);
		}
	}
	IEnumerator LoadNextLevel()
	{
		GameManager.instance.ShowLoadingTip();
		yield return new WaitForFixedUpdate();
		GameManager.instance.LoadLevelNext();
	}
}
