/*
 * Shows the loading tip on Awake, then loads the next level shortly after.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadingSceneController : MonoBehaviour
{
	bool _once = false;
	
	void OnDestroy()
	{
		ReleaseSelf();
	}
	public void ReleaseSelf()
	{
	}
	
	void Awake()
	{
		GameManager.instance.ShowLoadingTip();
	}
	void Update()
	{
		// The flag limits the coroutine to the first Update; later frames do nothing.
		if( _once == false )
		{
			_once = true;
			StartCoroutine( LoadLevelNext() );
		}
	}
	IEnumerator LoadLevelNext()
	{
		yield return new WaitForFixedUpdate();
		GameManager.instance.LoadLevelNext();
	}
}
