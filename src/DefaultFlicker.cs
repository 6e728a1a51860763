/*
 * Drags and flings a transform, either a regular object or the main camera, within bounds built
 * from the viewport and content sizes, driven by touch events from a shared touch interface.
 * PressedButton receives Began, Move and End; movement past a start threshold begins a drag,
 * Draging moves the transform by each screen-space delta and records recent points in a small ring
 * buffer, and on release CalculateScrollingData turns the span of those samples into a fling
 * velocity. A coroutine then calls UpdateScrolling, which decays that velocity and, with
 * overscroll on, lets RelocatePosition ease the transform back into range before notifying the
 * listener. StartFlicking must be called before touches are handled, and SetContentSize must run
 * after Awake and before dragging so the bounds are set.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public sealed class DefaultFlicker : MonoBehaviour, ITouchInterface
{
#region +++++ private ++++
	
	/// <summary>
	/// Samples kept beyond the newest: the ring buffer has IGNORE_POINT_COUNT + 1 = 4 slots, so a
	/// fling's velocity is measured over at most the last three drag steps.
	/// </summary>
	private int IGNORE_POINT_COUNT			= 3;
	
	/// <summary>
	/// Per-axis fling speed below which that axis stops; a velocity of 40 decaying at 0.95 per tick
	/// falls under 2 after 59 ticks.
	/// </summary>
	private float SCROLL_DISTANCE_MIN		= 2.0f;
	/// <summary>
	/// Overwritten in Start by the serialized _scorllDecelerationRate, so the Inspector value is
	/// the one used.
	/// </summary>
	private float SCROLL_DECELERATION_RATE	= 0.95f;
	/// <summary>
	/// Fraction of the viewport allowed past each bound when overscroll is on; with an 800-wide
	/// viewport the transform may go 120 units beyond either edge.
	/// </summary>
	private float OVERSCROLL_DISTANCE_RATE	= 0.15f;
	/// <summary>
	/// Multiplier applied to drag steps and fling velocity while the transform is already outside
	/// the inner bounds, making the edge feel stiff.
	/// </summary>
	private float OVERSCROLL_DECELERATION_RATE	= 0.7f;
	/// <summary>
	/// Snap-back speed in RelocatePosition, in units per second scaled by Time.deltaTime.
	/// </summary>
	private float RELOCATING_SPEED			= 1000f;
	
	private Transform _selfTransform;
	
	private CommonTouchInterface _touchInterface;
	
	private Vector3 _touchDownPoint;
	private Vector3 _previousPoint;
	private Vector3 _minPosition;
	private Vector3 _maxPosition;
	private Vector3 _minOverscroll;
	private Vector3 _maxOverscroll;
	private Vector3 _scrollDistance;
	private Vector3 _relocatePosition;
	
	/// <summary>
	/// Ring buffer of screen-space drag points; _samplingIndex is the newest slot, and
	/// _isAvailableSampling turns true once the index has wrapped, meaning every slot holds a
	/// sample.
	/// </summary>
	private Vector3[] _samplingPoint;
	private int _samplingIndex;
	private bool _isAvailableSampling;
	private bool _isLeftDirection;
	private bool _isDownDirection;
	
	private bool _isDraging;
	private bool _isScrolling;
	/// <summary>
	/// True when this component sits on the main camera; the camera moves opposite to the finger
	/// and its bounds extend the other way. Set in SetContentSize.
	/// </summary>
	private bool _isCameraScroll;

	[SerializeField]
	private int _viewportSizeX;
	[SerializeField]
	private int _viewportSizeY;
	[SerializeField]
	private int _contentSizeX;
	[SerializeField]
	private int _contentSizeY;
	
	[SerializeField]
	private float _scorllDecelerationRate	= 0.95f;
	[SerializeField]
	private float _scorllSpeedWeight		= 1f;
	
	[SerializeField]
	private ScrollingDirection _direction;
	[SerializeField]
	private bool _isOverScroll;

	/// <summary>
	/// Gate for PressedButton; false from Awake until StartFlicking.
	/// </summary>
	private bool _activate;
	
	private iFlickerListener _listener;
#endregion

	private void OnDestroy()
	{
		ReleaseSelf();
	}
	
	public void ReleaseSelf()
	{
		_selfTransform	= null;
		_touchInterface	= null;
		_samplingPoint	= null;
		_listener		= null;
	}
	
	private void Awake()
	{
		_selfTransform = transform;
		_activate = false;
	}
	
	private void Start()
	{
		SCROLL_DECELERATION_RATE = _scorllDecelerationRate;
		
		_touchInterface = CameraUtil.instance.commonTouchInterface;
		
		if (null != _touchInterface)
		{
			_touchInterface.AddScroller(this);
		}
		
		_samplingPoint = new Vector3[IGNORE_POINT_COUNT+1];
		
		StartCoroutine(UpdateRoutine());
	}
	
	/// <summary>
	/// Runs for the component's lifetime, resuming after at least 0.01 s of scaled time and so at
	/// most once per frame, and advances a fling only while _isScrolling is set.
	/// </summary>
	IEnumerator UpdateRoutine()
	{
		while (true)
		{
			yield return new WaitForSeconds(0.01f);
			
			if (_isScrolling)
			{
				UpdateScrolling();
			}
		}
	}
	
	
	public void SetListener(iFlickerListener listener)
	{
		_listener = listener;
	}
	
	/// <summary>
	/// Takes the current position as the resting edge. For an 800x600 viewport and 1200x600 content
	/// at x = 0, a camera gets x in [0, 400], content gets x in [-400, 0], and the overscroll range
	/// widens each side by 120 in x and 90 in y. Must run after Awake, since it reads
	/// _selfTransform.
	/// </summary>
	public void SetContentSize(int x, int y)
	{
		_isCameraScroll = _selfTransform.Equals(Camera.main.transform);
	
		_contentSizeX = x;
		_contentSizeY = y;
		
		_minPosition = _selfTransform.position;
		_maxPosition = _minPosition;
		
		if (_isCameraScroll)
		{
			_maxPosition.x += _contentSizeX - _viewportSizeX;
			_maxPosition.y += _contentSizeY - _viewportSizeY;
		} else
		{
			_minPosition.x -= _contentSizeX - _viewportSizeX;
			_minPosition.y -= _contentSizeY - _viewportSizeY;
		}
		
		_minOverscroll = _minPosition;
		_minOverscroll.x -= _viewportSizeX * OVERSCROLL_DISTANCE_RATE;
		_minOverscroll.y -= _viewportSizeY * OVERSCROLL_DISTANCE_RATE;
		
		_maxOverscroll = _maxPosition;
		_maxOverscroll.x += _viewportSizeX * OVERSCROLL_DISTANCE_RATE;
		_maxOverscroll.y += _viewportSizeY * OVERSCROLL_DISTANCE_RATE;
		
	}
	
	public void SetDirection(ScrollingDirection scrollingDirection)
	{		
		_direction = scrollingDirection;
	}
	
	public void StartFlicking()
	{
		_activate = true;
	}
	
	public void StopFlicking()
	{
		_activate = false;
		_isScrolling = false;
	}
	
	/// <summary>
	/// Moves the transform by the screen-space delta since the last point, so the content tracks
	/// the finger one-to-one in screen units.
	/// </summary>
	private void Draging(Vector3 currentPoint)
	{
		Vector3 position = _selfTransform.position;		
		Vector3 point = Camera.main.WorldToScreenPoint(currentPoint);
		Vector3 move = point - _previousPoint;
		
		switch (_direction)
		{
			// Locks the unused axis; any other direction value leaves both axes free.
			case ScrollingDirection.Vertical:
				move.x = 0f;
				break;
			case ScrollingDirection.Horizontal:
				move.y = 0f;
				break;
		}
		
		// Resistance depends on where the transform was before this step, not where it lands.
		if (_isOverScroll)
		{
			if (position.x < _minPosition.x || position.x > _maxPosition.x)
			{
				move.x *= OVERSCROLL_DECELERATION_RATE;
			}
			
			if (position.y < _minPosition.y || position.y > _maxPosition.y)
			{
				move.y *= OVERSCROLL_DECELERATION_RATE;
			}
		}

		// The camera moves against the drag so the scene appears to follow the finger.
		if (_isCameraScroll)
		{
			position -= move;
		} else
		{
			position += move;
		}

		// Clamp to the wider overscroll range when it is allowed, otherwise hard-stop at the inner
		// bounds.
		if (_isOverScroll)
		{
			if (position.x < _minOverscroll.x)
			{
				position.x = _minOverscroll.x;
			} else if (position.x > _maxOverscroll.x)
			{
				position.x = _maxOverscroll.x;
			}
			
			if (position.y < _minOverscroll.y)
			{
				position.y = _minOverscroll.y;
			} else if (position.y > _maxOverscroll.y)
			{
				position.y = _maxOverscroll.y;
			}
		} else
		{
			if (position.x < _minPosition.x)
			{
				position.x = _minPosition.x;
			} else if (position.x > _maxPosition.x)
			{
				position.x = _maxPosition.x;
			}
			
			if (position.y < _minPosition.y)
			{
				position.y = _minPosition.y;
			} else if (position.y > _maxPosition.y)
			{
				position.y = _maxPosition.y;
			}
		}
		
		// The index advances before the write, so slot 0 keeps the drag-start point until the
		// buffer wraps: moves go to slots 1, 2, 3, then 0 with the buffer marked full.
		_samplingIndex ++;
		
		if (IGNORE_POINT_COUNT < _samplingIndex)
		{
			_isAvailableSampling = true;
			_samplingIndex = 0;
		}
		
		_samplingPoint[_samplingIndex] = point;
		_previousPoint = point;

		_selfTransform.position = position;
	}
	
	/// <summary>
	/// Turns the sampled span into a per-tick fling velocity and picks where an overscrolled axis
	/// should settle.
	/// </summary>
	private void CalculateScrollingData()
	{
		int pre = 0;
		int crr = _samplingIndex;
		
		// Once the buffer has wrapped, the slot after the newest is the oldest. After five drag
		// steps the slots hold steps 4, 5, 2, 3, the newest index is 1 and pre is 2, so the
		// velocity spans steps 2 to 5; before wrapping, pre stays 0, the drag-start point.
		if (_isAvailableSampling)
		{
			pre = _samplingIndex+1;
			
			if (IGNORE_POINT_COUNT < pre)
			{
				pre = 0;
			}
		}

		_scrollDistance = _samplingPoint[crr] - _samplingPoint[pre];
		
		switch (_direction)
		{
			case ScrollingDirection.Vertical:
				_scrollDistance.x = 0f;
				break;
			case ScrollingDirection.Horizontal:
				_scrollDistance.y = 0f;
				break;
		}
		
		// The snap-back target on each axis follows the fling's sign, reversed for the camera; an
		// axis with zero velocity keeps its earlier target.
		if (_isOverScroll)
		{
			if (0f > _scrollDistance.x)
			{
				if (_isCameraScroll)
				{
					_relocatePosition.x = _maxPosition.x;
				} else
				{
					_relocatePosition.x = _minPosition.x;
				}
			} else if (0f < _scrollDistance.x)
			{
				if (_isCameraScroll)
				{
					_relocatePosition.x = _minPosition.x;
				} else
				{
					_relocatePosition.x = _maxPosition.x;
				}
			}
			if (0f > _scrollDistance.y)
			{
				if (_isCameraScroll)
				{
					_relocatePosition.y = _maxPosition.y;
				} else
				{
					_relocatePosition.y = _minPosition.y;
				}
			} else if (0f < _scrollDistance.y)
			{
				if (_isCameraScroll)
				{
					_relocatePosition.y = _minPosition.y;
				} else
				{
					_relocatePosition.y = _maxPosition.y;
				}
			}


			// Releasing while already past a bound cancels the fling on that axis, so
			// RelocatePosition starts pulling it back on the next tick.
			if (_selfTransform.position.x < _minPosition.x)
			{
				_scrollDistance.x = 0f;
			} else if (_selfTransform.position.x > _maxPosition.x)
			{
				_scrollDistance.x = 0f;
			}
			if (_selfTransform.position.y < _minPosition.y)
			{
				_scrollDistance.y = 0f;
			} else if (_selfTransform.position.y > _maxPosition.y)
			{
				_scrollDistance.y = 0f;
			}
		}
		
		// Resetting the sampling state makes the next drag start fresh.
		_isScrolling = true;
		_samplingIndex = 0;
		_isAvailableSampling = false;
	}
	
	/// <summary>
	/// One fling tick: applies the velocity, clamps, decays, then lets RelocatePosition decide
	/// whether the fling has finished.
	/// </summary>
	private void UpdateScrolling()
	{
		if (_scrollDistance.x != 0f || _scrollDistance.y != 0f)
		{
			Vector3 position = _selfTransform.position;	
			Vector3 move = _scrollDistance;
			
			// _scrollDistance is in screen units in the finger's direction; the camera takes the
			// opposite sign, as in Draging.
			if (_isCameraScroll)
			{
				move *= -1f;
			}
			
			position += move * _scorllSpeedWeight;
			
			if (_isOverScroll)
			{
				if (position.x < _minOverscroll.x)
				{
					position.x = _minOverscroll.x;
					// Stop the flicking.
					_scrollDistance.x = 0f;
				} else if (position.x > _maxOverscroll.x)
				{
					position.x = _maxOverscroll.x;
					// Stop the flicking.
					_scrollDistance.x = 0f;
				}
				
				if (position.y < _minOverscroll.y)
				{
					position.y = _minOverscroll.y;
					// Stop the flicking.
					_scrollDistance.y = 0f;
				} else if (position.y > _maxOverscroll.y)
				{
					position.y = _maxOverscroll.y;
					// Stop the flicking.
					_scrollDistance.y = 0f;
				}
				
				
				// Beyond the inner bounds the velocity loses an extra 30% each tick, on top of the
				// normal decay.
				if (position.x < _minPosition.x || position.x > _maxPosition.x)
				{
					_scrollDistance.x *= OVERSCROLL_DECELERATION_RATE;
				}
				
				if (position.y < _minPosition.y || position.y > _maxPosition.y)
				{
					_scrollDistance.y *= OVERSCROLL_DECELERATION_RATE;
				}
			} else
			{
				if (position.x < _minPosition.x)
				{
					position.x = _minPosition.x;
				} else if (position.x > _maxPosition.x)
				{
					position.x = _maxPosition.x;
				}
				
				if (position.y < _minPosition.y)
				{
					position.y = _minPosition.y;
				} else if (position.y > _maxPosition.y)
				{
					position.y = _maxPosition.y;
				}
			}

			_selfTransform.position = position;
			// Decay happens after the move, so the first tick uses the full release velocity.
			_scrollDistance *= SCROLL_DECELERATION_RATE;

			if (SCROLL_DISTANCE_MIN > Mathf.Abs(_scrollDistance.x))
			{
				_scrollDistance.x = 0f;
			}
			if (SCROLL_DISTANCE_MIN > Mathf.Abs(_scrollDistance.y))
			{
				_scrollDistance.y = 0f;
			}
		} 
		
		// Runs even while velocity remains; it reports false until both axes have stopped and are
		// back in range.
		bool complete = RelocatePosition();
		
		if (complete)
		{
			// Complete scrolling.
			_scrollDistance	= Vector3.zero;
			_isScrolling	= false;
			
			if (_listener != null)
			{
				_listener.FlickingComplete();
			}
		}
	}
	
	// relocating contents position.
	private bool RelocatePosition()
	{
		// An axis is handled only once its velocity is zero. While out of range, it steps toward
		// _relocatePosition by RELOCATING_SPEED * deltaTime and snaps when the gap is within one
		// step or within POSITION_GAP. With deltaTime 0.016 the step is 16, so a 50-unit gap moves
		// 16, 16, 16, then snaps the last 2. An axis already in range counts as complete.
		bool isCompleteX = 			true;
		bool isCompleteY = 			true;
		
		// Overscroll
		if (_scrollDistance.x == 0f)
		{
			if (_selfTransform.position.x < _minPosition.x
				|| _selfTransform.position.x > _maxPosition.x)
			{
				Vector3 position = _selfTransform.position;
					
				float gapX = Mathf.Abs(_relocatePosition.x - position.x);
				
				if (Values.POSITION_GAP < gapX)
				{
					float moveX = RELOCATING_SPEED * Time.deltaTime;
					
					if (position.x != _relocatePosition.x)
					{
						if (gapX <= moveX)
						{
							position.x = _relocatePosition.x;
						} else
						{
							if (position.x > _relocatePosition.x)
							{
								position.x -= moveX;
							} else
							{
								position.x += moveX;
							}
							// Still stepping, so this axis is not finished.
							isCompleteX = false;
						}
					}
				} else
				{
					position.x = _relocatePosition.x;
				}
				
				_selfTransform.position = position;
			}
		} else
		{
			// Velocity remains on this axis, so the fling cannot complete yet.
			isCompleteX = false;
		}


		// Y complete
		if (_scrollDistance.y == 0f)
		{
			if (_selfTransform.position.y < _minPosition.y
				|| _selfTransform.position.y > _maxPosition.y)
			{
				Vector3 position = _selfTransform.position;
					
				float gapY = Mathf.Abs(_relocatePosition.y - position.y);
				
				if (Values.POSITION_GAP < gapY)
				{
					float moveY = RELOCATING_SPEED * Time.deltaTime;
					
					if (position.y != _relocatePosition.y)
					{
						if (gapY <= moveY)
						{
							position.y = _relocatePosition.y;
						} else
						{
							if (position.y > _relocatePosition.y)
							{
								position.y -= moveY;
							} else
							{
								position.y += moveY;
							}
							isCompleteY = false;
						}
					}
				} else
				{
					position.y = _relocatePosition.y;
				}
				_selfTransform.position = position;
			}
		} else
		{
			isCompleteY = false;
		}

		if (isCompleteX && isCompleteY)
		{
			return true;
		} else
		{
			return false;
		}
	}

#region ITouchInterface
	/// <summary>
	/// Touch entry point from the shared interface; ignored until StartFlicking.
	/// </summary>
	public void PressedButton(Vector3 position, TouchState state, Transform transform)
	{
		if (!_activate)
		{
			return;
		}
		
		switch(state)
		{
			// A new touch cancels any fling in progress.
			case TouchState.Began:
				_touchDownPoint = position;
				_isDraging = false;
				_isScrolling = false;
				break;
			case TouchState.Move:
				if (!_isDraging)
				{
					// The drag start is judged on world-space positions against
					// SCROLLING_START_OFFSET of 15, while the samples themselves are stored in
					// screen space.
					float dis = Vector3.Distance(_touchDownPoint, position);
					
					if (dis > Values.SCROLLING_START_OFFSET)
					{
						_isDraging = true;
						_samplingIndex = 0;
						// Seeds slot 0 and the previous point so the first Draging step measures
						// from the threshold crossing rather than from the touch-down point.
						_previousPoint = Camera.main.WorldToScreenPoint(position);
						_samplingPoint[_samplingIndex] = _previousPoint;
					}
				}
				else
				{
					Draging(position);
				}
				break;
			case TouchState.End:
				// A tap that never passed the threshold starts no fling.
				if (_isDraging)
				{
					CalculateScrollingData();
					_isDraging = false;
				}
				break;
		}
	}
#endregion
}
