/*
 * Turns the first touch on screen into hit-tested press events for a list of ITouchInterface
 * listeners and one optional scroller. Each frame, Update first checks the Android back key. Then,
 * while GameManager allows touch, it either handles the exit-pause mode or hands off to
 * MouseSelect. MouseSelect casts a capsule along +z at the touch point and picks one target: the
 * priorityOne transform if it was hit, otherwise the first hit. It sends Began, Move and End to
 * every listener. The scroller only receives gestures that began over nothing, and _isPressed and
 * _scrollerPass carry that state between frames.
 */
using UnityEngine;
using System.Collections.Generic;

using EasyMotion2D;

public class CommonTouchInterface : MonoBehaviour
{
	private GameManager			_gameManager;

	private Vector3				_currentPosition;
	/// <summary>
	/// Created in Awake. While it is null (before Awake or after ReleaseSelf), AddListener,
	/// RemoveListener and every dispatch do nothing, and ListenerCount returns 0.
	/// </summary>
	private List<ITouchInterface>	_listeners		= null;

	private ITouchInterface		_scroller;

	/// <summary>
	/// Set on Began and cleared on Ended, so Moved and Ended touches whose Began was not handled
	/// here are ignored.
	/// </summary>
	private bool				_isPressed;

	/// <summary>
	/// True when the current gesture began with no hit; only then do Move and End reach the
	/// scroller.
	/// </summary>
	private bool				_scrollerPass;

	/// <summary>
	/// When this transform is among the cast hits, it is chosen as the target over hits[0].
	/// </summary>
	private Transform			_priorityOne = null;

////////////////////////////////////////////////////////////////////////////////////////

	void OnDestroy()
	{
		ReleaseSelf();
	}

	public void ReleaseSelf()
	{
		_gameManager = null;

		if (_listeners != null)
		{
			int count = _listeners.Count;
			for (int i = 0; i < count; ++i)
			{
				_listeners[i] = null;
			}
			
			_listeners = null;
		}
		
		_scroller = null;
	}

	public Transform priorityOne
	{
		set
		{
			_priorityOne = value;
		}
	}

	/// <summary>
	/// Duplicates are ignored, so a listener is called once per event however many times it is
	/// added.
	/// </summary>
	public void AddListener(ITouchInterface listener)
	{
		if (_listeners != null && !_listeners.Contains(listener))
		{
			_listeners.Add(listener);
		}
	}

	public void RemoveListener(ITouchInterface listener)
	{
		if (_listeners != null && _listeners.Contains(listener))
		{
			_listeners.Remove(listener);
		}
	}

	public void AddScroller(ITouchInterface listener)
	{
		_scroller = listener;
	}
	
	/// <summary>
	/// Clears the scroller whatever listener is passed in.
	/// </summary>
	public void RemoveScroller(ITouchInterface listener)
	{
		_scroller = null;
	}
	
	public int ListenerCount()
	{
		if (_listeners != null)
			return _listeners.Count;
		else
			return 0;
	}

	/// <summary>
	/// Needs GameManager.instance to exist already, since it is used straight away.
	/// </summary>
	void Awake()
	{
		_listeners = new List<ITouchInterface>();

		_gameManager = GameManager.instance;
		_gameManager.DisableReceiveTouch();

		_isPressed = false;
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Back key opens the exit popup only when not already exit-paused, touch is allowed and no
		// popup is up; otherwise the frame falls through to normal touch handling.
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape))
		{
			if (!_gameManager.isExitPause && _gameManager.isAbleTouch && !_gameManager.popupFloating)
			{
				_gameManager.ShowSelectionPopup(SelectionPopupType.Exit);
				return;
			}
		}

		if (_gameManager.isAbleTouch)
		{
			// In exit pause only a finished touch counts. The capsule has radius 32, starts at z =
			// -256 and travels 512 along +z, with its base raised 8 units above the touch point.
			if (_gameManager.isExitPause)
			{
				if (Input.touchCount < 1)
				{
					return;
				}
				
				Touch touch = Input.GetTouch(0);
				
				if (touch.phase == TouchPhase.Ended)
				{
					_currentPosition = Camera.main.ScreenToWorldPoint(touch.position);
							
					float capsuleRadius = 32.0f;
					float capsuleHeight = 32.0f;
							
					Vector3 capsuleStart = new Vector3(_currentPosition.x, _currentPosition.y + capsuleHeight * 0.25f, -capsuleRadius * 8.0f);
					Vector3 capsuleEnd = capsuleStart + Vector3.up * capsuleHeight * 0.25f;
					
					RaycastHit[] hits = Physics.CapsuleCastAll(capsuleStart, capsuleEnd, capsuleRadius, Vector3.forward, capsuleRadius * 16.0f);
							
					// No single target is chosen here: every listener is called once per hit with
					// that hit's transform, and not at all when nothing was hit.
					foreach (RaycastHit hit in hits)
					{
						Transform t = hit.transform;

						if (_listeners != null)
						{
							// Iterates over a snapshot so a listener that adds or removes
							// listeners during its callback does not disturb this loop.
							ITouchInterface[] listenersArray = _listeners.ToArray();
							int c = listenersArray.Length;
							
							for (int i = 0; i < c; ++i)
							{
								if (listenersArray[i] != null)
								{
									listenersArray[i].PressedButton(_currentPosition, TouchState.End, t);
								}
							}
						}
					}
				}
			}
			else
			{
				MouseSelect();
			}
		}

	}

	/// <summary>
	/// Only touch 0 is read. The capsule radius is 16, it starts at z = -64 and travels 128 along
	/// +z, so it reaches colliders roughly between z = -64 and z = 64 under the touch.
	/// </summary>
	private void MouseSelect()
	{
		if (Input.touchCount < 1)
		{
			return;
		}

		Touch touch = Input.GetTouch(0);
		
		Vector3 currentPosition = Camera.main.ScreenToWorldPoint(touch.position);

		if (touch.phase == TouchPhase.Began)
		{
			_isPressed = true;

			_currentPosition = currentPosition;

			float capsuleRadius = 16.0f;
			float capsuleHeight = 16.0f;
			
			Vector3 capsuleStart = new Vector3(_currentPosition.x, _currentPosition.y, -capsuleRadius * 4.0f);
			// On Began the capsule extends 16 units upward from the touch; Move and End use a
			// zero-length capsule, which behaves as a sphere.
			Vector3 capsuleEnd = capsuleStart + Vector3.up * capsuleHeight;

			RaycastHit[] hits = Physics.CapsuleCastAll(capsuleStart, capsuleEnd, capsuleRadius, Vector3.forward, capsuleRadius * 8.0f);
			Transform firstTarget = null;
			
			if (hits.Length > 0)
			{
				// Default target is the first hit returned. A hit on _priorityOne overrides it:
				// for example, hits [A, P] with priorityOne P yield P.
				firstTarget = hits[0].transform;
				if (null != _priorityOne)
				{
					foreach (RaycastHit hit in hits)
					{
						if ( _priorityOne.Equals(hit.transform) )
						{
							firstTarget = hit.transform;
							break;
						}
					}
				}
			}

			if (_listeners != null)
			{
				ITouchInterface[] listenersArray = _listeners.ToArray();
				int count = listenersArray.Length;
				
				for (int i = 0; i < count; ++i)
				{
					if (listenersArray[i] != null)
					{
						listenersArray[i].PressedButton(_currentPosition, TouchState.Began, firstTarget);
					}
				}
			}

			// Listeners hear every Began, but the scroller only hears it when the cast found
			// nothing, and _scrollerPass records that for the rest of the gesture.
			if (hits.Length == 0 && _scroller != null)
			{
				_scrollerPass = true;
				_scroller.PressedButton(_currentPosition, TouchState.Began, firstTarget);
			}
			else
			{
				_scrollerPass = false;
			}
		}
		else if (touch.phase == TouchPhase.Ended)
		{
			// Without a matching Began the end is dropped, and _scrollerPass keeps its value from
			// the last gesture.
			if (_isPressed)
			{
				_isPressed = false;

				_currentPosition = currentPosition;

			float capsuleRadius = 16.0f;
			
			Vector3 capsuleStart = new Vector3(_currentPosition.x, _currentPosition.y, -capsuleRadius * 4.0f);
			Vector3 capsuleEnd = capsuleStart;
			
			RaycastHit[] hits = Physics.CapsuleCastAll(capsuleStart, capsuleEnd, capsuleRadius, Vector3.forward, capsuleRadius * 8.0f);
			Transform firstTarget = null;
			
			if (hits.Length > 0)
			{
				firstTarget = hits[0].transform;
				if (null != _priorityOne)
				{
					foreach (RaycastHit hit in hits)
					{
						if ( _priorityOne.Equals(hit.transform) )
						{
							firstTarget = hit.transform;
							break;
						}
					}
				}
			}

				if (_listeners != null)
				{
					ITouchInterface[] listenersArray = _listeners.ToArray();
					int count = listenersArray.Length;
					
					for (int i = 0; i < count; ++i)
					{
						if (listenersArray[i] != null)
						{
							listenersArray[i].PressedButton(_currentPosition, TouchState.End, firstTarget);
						}
					}
				}

				// Scroller gets End only if it got this gesture's Began.
				if (_scrollerPass && _scroller != null)
				{
					_scroller.PressedButton(_currentPosition, TouchState.End, firstTarget);
				}
			}
		}
		else if (touch.phase == TouchPhase.Moved)
		{
			// Moves without a handled Began are ignored, so no listener sees Move before Began.
			if (_isPressed)
			{
				_currentPosition = currentPosition;

			float capsuleRadius = 16.0f;
			
			Vector3 capsuleStart = new Vector3(_currentPosition.x, _currentPosition.y, -capsuleRadius * 4.0f);
			Vector3 capsuleEnd = capsuleStart;
			
			RaycastHit[] hits = Physics.CapsuleCastAll(capsuleStart, capsuleEnd, capsuleRadius, Vector3.forward, capsuleRadius * 8.0f);
			Transform firstTarget = null;
			
			if (hits.Length > 0)
			{
				firstTarget = hits[0].transform;
				if (null != _priorityOne)
				{
					foreach (RaycastHit hit in hits)
					{
						if ( _priorityOne.Equals(hit.transform) )
						{
							firstTarget = hit.transform;
							break;
						}
					}
				}
			}

				if (_listeners != null)
				{
					ITouchInterface[] listenersArray = _listeners.ToArray();
					int count = listenersArray.Length;
					
					for (int i = 0; i < count; ++i)
					{
						if (listenersArray[i] != null)
						{
							listenersArray[i].PressedButton(_currentPosition, TouchState.Move, firstTarget);
						}
					}
				}

				if (_scrollerPass && _scroller != null)
				{
					_scroller.PressedButton(_currentPosition, TouchState.Move, firstTarget);
				}
			}
		}
	}
}
