// Stand-in for the in-app billing plugin's callback receiver (IAPListener): the game subscribes to its events; IAPAdaptor raises them.
using System;
using UnityEngine;

public class IAPListener : MonoBehaviour
{
	public event Action onPurchase;
	public event Action onFailToPurchase;
	public event Action onCancelToPurchase;

	internal void Purchase()
	{
		if (onPurchase != null)
		{
			onPurchase();
		}
	}

	internal void FailToPurchase()
	{
		if (onFailToPurchase != null)
		{
			onFailToPurchase();
		}
	}
}
