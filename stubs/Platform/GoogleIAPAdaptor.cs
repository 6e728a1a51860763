// Stand-in for the Google Play billing side of the in-app billing plugin (GoogleIAPAdaptor): no store, so the inventory holds nothing.
using UnityEngine;

public class GoogleIAPAdaptor : IAPAdaptor
{
	public override IAPModuleType iapModuleType { get { return IAPModuleType.Google; } }

	// Asks the store for bought but unconsumed products: there is no store, so there are none to hand over.
	public void QueryInventory()
	{
		Debug.Log("GoogleIAPAdaptor: no store, inventory is empty");
	}
}
