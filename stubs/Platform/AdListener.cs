// Stand-in for the ad network plugin's callback receiver (AdListener): the game subscribes to its events; AdProxy raises only the failures.
using System;
using UnityEngine;

public class AdListener : MonoBehaviour
{
	public event Action onLoadPoint;
	public event Action onFailToLoadPoint;
	public event Action onSpendPoint;
	public event Action onFailToSpendPoint;

	internal void FailToLoadPoint()
	{
		if (onFailToLoadPoint != null)
		{
			onFailToLoadPoint();
		}
	}

	internal void FailToSpendPoint()
	{
		if (onFailToSpendPoint != null)
		{
			onFailToSpendPoint();
		}
	}
}
