/*
 * Runs delayed or repeating callbacks on objects implementing ICoroutineProxy, each identified by
 * a slot number from a fixed pool of 1024. StartCoroutineProxy claims the next Idle slot in
 * round-robin order, marks it Run and starts a coroutine. That coroutine waits, checks the slot
 * and calls CoroutineProxyCallback with the method name. StopCoroutineProxy only marks the slot
 * Busy; the coroutine sees this after its current wait, frees the slot and ends. The pool and the
 * shared instance are static: they are set up through the instance getter or Refresh and cleared
 * on destroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


    public class CoroutineProxy : MonoBehaviour
	{
		
		
		/// <summary>
		/// Size of the slot pool and the range of valid ids, 0 to 1023.
		/// </summary>
		private const int ID_POOL_MAX = 1024;

		/// <summary>
		/// Idle slots are free, Run slots have an active callback, and Busy slots have been stopped
		/// but are still held until their coroutine wakes.
		/// </summary>
		private enum State
		{
			Idle,
			Run,
			Busy
		}

		/// <summary>
		/// Everything one scheduled callback needs, carried through its coroutine, including the
		/// slot id it must free.
		/// </summary>
		private class CoroutineProxyParameterData
		{
			public int _id;
			public string _methodName;
			public float _delay;
			public bool _isRepeat;
			public object _coroutineData;
			public ICoroutineProxy _iCoroutineProxy;

			public CoroutineProxyParameterData(int id, string methodName, float delay, bool isRepeat, object coroutineData, ICoroutineProxy iCoroutineProxy)
			{
				_id = id;
				_methodName = methodName;
				_delay = delay;
				_isRepeat = isRepeat;
				_coroutineData = coroutineData;
				_iCoroutineProxy = iCoroutineProxy;
			}

			/// <summary>
			/// Drops the references once the slot is freed, so the finished entry no longer holds
			/// the target or its data.
			/// </summary>
			public void ReleaseSelf()
			{
				_methodName = null;
				_coroutineData = null;
				_iCoroutineProxy = null;
			}
		}

		private static int _nextID = 0;
		/// <summary>
		/// Allocated only by RefreshStatic, so the instance getter or Refresh must run before
		/// StartCoroutineProxy indexes it.
		/// </summary>
		private static State[] _idPool = null;
		private static CoroutineProxy _instance = null;

		public CoroutineProxy()
		{
		}

		public void OnDestroy()
		{
			ReleaseSelf();
		}

		/// <summary>
		/// Clears the static pool and instance, so the next use of the instance getter looks the
		/// component up again and builds a new pool.
		/// </summary>
		public void ReleaseSelf()
		{
			_idPool = null;
			_instance = null;
		}

		/// <summary>
		/// Looks for the component on the GlobalSingletons object and resets the pool when it is
		/// found; otherwise it calls GameManager.instance.Init and returns whatever _instance holds
		/// afterwards.
		/// </summary>
		public static CoroutineProxy instance
		{
			get
			{
				if (_instance == null)
				{
					GameObject obj = GameObject.Find ("GlobalSingletons");
					if ( obj != null ) 
					{
						_instance = obj.GetComponent<CoroutineProxy>();
						RefreshStatic();
					} else 
					{
						GameManager.instance.Init();
					}
				}

				return _instance;
			}
		}

		private static void RefreshStatic()
		{
			if (_idPool == null)
			{
				_idPool = new State[ID_POOL_MAX];
			}
			else
			{
				for (int i = 0, count = _idPool.Length; i < count; ++i)
				{
					_idPool[i] = State.Idle;
				}
			}
			// Set to -1 because StartCoroutineProxy increments before it checks, so the first id
			// handed out after a refresh is 0.
			_nextID = -1;
		}

		/// <summary>
		/// Stops every running proxy coroutine and marks all slots Idle, which makes all previously
		/// issued ids stale.
		/// </summary>
		public void Refresh()
		{
			StopAllCoroutines();
			RefreshStatic();
		}

		public int StartCoroutineProxy(string methodName, float delay, ICoroutineProxy iCoroutineProxy)
		{
			return StartCoroutineProxy(methodName, delay, false, null, iCoroutineProxy);
		}

		public int StartCoroutineProxy(string methodName, float delay, bool isRepeat, object coroutineData, ICoroutineProxy iCoroutineProxy)
		{
			// The scan starts just after the last id handed out and wraps to 0, so it checks every
			// slot once. For example, after id 1023 the next search begins at 0.
			_nextID++;
			if (_nextID == ID_POOL_MAX)
			{
				_nextID = 0;
			}
			int count = 0;
			for ( ; count < ID_POOL_MAX; ++count )
			{
				if (_idPool[_nextID] == State.Idle)
				{
					_idPool[_nextID] = State.Run;
					break;
				}
				_nextID++;
				if (_nextID == ID_POOL_MAX)
				{
					_nextID = 0;
				}
			}
			// Only reached when all 1024 slots are Run or Busy; the method returns -1 and
			// schedules nothing.
			if (count == ID_POOL_MAX)
			{
				CRLog.Error("CoroutineProxy reached the limit of coroutine pool.");
				return -1;
			}

			// Non-null data picks the runner that passes the data to the two-argument callback;
			// otherwise the one-argument callback is used.
			if (coroutineData != null)
			{
				CoroutineProxyParameterData parameterData = new CoroutineProxyParameterData(_nextID, methodName, delay, isRepeat, coroutineData, iCoroutineProxy);
				StartCoroutine(RunCoroutineWithData(parameterData));
			}
			else
			{
				CoroutineProxyParameterData parameterData = new CoroutineProxyParameterData(_nextID, methodName, delay, isRepeat, null, iCoroutineProxy);
				StartCoroutine(RunCoroutineWithoutData(parameterData));
			}

			return _nextID;
		}

		IEnumerator RunCoroutineWithData(CoroutineProxyParameterData parameterData)
		{
			// A delay of zero or less waits for the next fixed update, so even an immediate call
			// runs at least one step later.
			if (parameterData._delay > 0)
			{
				yield return new WaitForSeconds(parameterData._delay);
			}
			else
			{
				yield return new WaitForFixedUpdate();
			}
			if (parameterData._isRepeat)
			{
				// The slot is checked only after the wait, so a stop takes effect then, and the
				// slot stays Busy until that moment.
				if (_idPool[parameterData._id] != State.Run)
				{
					_idPool[parameterData._id] = State.Idle;
					parameterData.ReleaseSelf();
				}
				else
				{
					parameterData._iCoroutineProxy.CoroutineProxyCallback(parameterData._methodName, parameterData._coroutineData);
					// A repeating callback re-arms itself with the same entry, so the interval is
					// the delay each time until the slot is stopped.
					StartCoroutine(RunCoroutineWithData(parameterData));
				}
			}
			else
			{
				if (_idPool[parameterData._id] != State.Run)
				{
					_idPool[parameterData._id] = State.Idle;
					parameterData.ReleaseSelf();
				}
				else
				{
					// The one-shot data callback yields once more before it runs, and the slot is
					// not rechecked after this extra yield.
					yield return new WaitForSeconds(0);
					parameterData._iCoroutineProxy.CoroutineProxyCallback(parameterData._methodName, parameterData._coroutineData);
					_idPool[parameterData._id] = State.Idle;
					parameterData.ReleaseSelf();
				}
			}
		}

		IEnumerator RunCoroutineWithoutData(CoroutineProxyParameterData parameterData)
		{
			if (parameterData._delay > 0)
			{
				yield return new WaitForSeconds(parameterData._delay);
			}
			else
			{
				yield return new WaitForFixedUpdate();
			}
			if (parameterData._isRepeat)
			{
				if (_idPool[parameterData._id] != State.Run)
				{
					_idPool[parameterData._id] = State.Idle;
					parameterData.ReleaseSelf();
				}
				else
				{
					parameterData._iCoroutineProxy.CoroutineProxyCallback(parameterData._methodName);
					StartCoroutine(RunCoroutineWithoutData(parameterData));
				}
			}
			else
			{
				if (_idPool[parameterData._id] != State.Run)
				{
					_idPool[parameterData._id] = State.Idle;
					parameterData.ReleaseSelf();
				}
				else
				{
					parameterData._iCoroutineProxy.CoroutineProxyCallback(parameterData._methodName);
					_idPool[parameterData._id] = State.Idle;
					parameterData.ReleaseSelf();
				}
			}
		}

		public void StopCoroutineProxy(int id){
			// Ignores ids outside 0 to 1023, -1 from a failed start, and slots that are not Run,
			// so stopping an id twice has no further effect.
			if (id >= 0 && id < ID_POOL_MAX && _idPool [id] == State.Run) {
				_idPool [id] = State.Busy;
			}
		}
    }	
