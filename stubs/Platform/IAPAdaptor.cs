// Stand-in for the phone's in-app billing plugin (IAPAdaptor): no store is reached, so every purchase answers unpaid through IAPListener.
// The one way to a paid purchase is a test's own call to CompletePurchaseForTest, made while the purchase is pending.
using UnityEngine;

public class IAPAdaptor : MonoBehaviour
{
	private static IAPAdaptor _instance = null;
	public static IAPAdaptor instance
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

	private IAPListener _listener = null;
	public IAPListener listener { get { return _listener; } }

	public virtual IAPModuleType iapModuleType { get { return IAPModuleType.None; } }
	public IAPCurrencyType iapCurrencyType { get { return IAPCurrencyType.Dollar; } }

	private bool _isPurchasePending = false;
	private CashItemType _pendingProduct;
	private int _pendingUpdateCount = 0;

	void Awake()
	{
		DontDestroyOnLoad(transform.gameObject);
		_listener = GetComponent<IAPListener>();
	}

	// No store takes the payment: a purchase still pending at the second Update after it was asked is answered
	// as failed, so it stays open until at least the next frame whichever order the components run in.
	protected void Update()
	{
		if (_isPurchasePending && ++_pendingUpdateCount >= 2)
		{
			_isPurchasePending = false;
			Debug.Log("IAPAdaptor: no store, purchase of " + _pendingProduct + " failed");
			if (_listener != null)
			{
				_listener.FailToPurchase();
			}
		}
	}

	public void ReleaseSelf()
	{
		_isPurchasePending = false;
		_listener = null;
		_instance = null;
	}

	// The game runs as its Android build: Google's billing.
	public static void CreateSingleInstance()
	{
		if (_instance == null)
		{
			GameObject go = GameObject.Find("IAPAdaptor");
			if (null == go)
			{
				go = new GameObject("IAPAdaptor", typeof(IAPListener), typeof(GoogleIAPAdaptor));
			}
			_instance = go.GetComponent<IAPAdaptor>();
		}
	}

	// There is no store to connect to.
	public void Init()
	{
	}

	public void PurchaseProduct(CashItemType productId)
	{
		_pendingProduct = productId;
		_pendingUpdateCount = 0;
		_isPurchasePending = true;
	}

	// For tests only: pays the pending purchase of productId and answers onPurchase. Returns false when no such purchase is pending.
	public bool CompletePurchaseForTest(CashItemType productId)
	{
		if (!_isPurchasePending || _pendingProduct != productId)
		{
			return false;
		}
		_isPurchasePending = false;
		if (_listener != null)
		{
			_listener.Purchase();
		}
		return true;
	}
}
