/*
 * Pages a transform between equal-sized pages in response to drags from the shared touch
 * interface. Start registers as a listener and works out the travel range from the start position,
 * page count and viewport size; a camera moves toward positive coordinates, while other content
 * moves toward negative ones. Drags move the transform directly. On release, CaculatePosition
 * picks a destination one page away or back at the current page, and Update moves toward it at a
 * fixed speed.
 */
using UnityEngine;

public sealed class AlbumFlicker : MonoBehaviour, ITouchInterface
{
	/// <summary>
	/// Snap speed in world units per second, used by UpdatePosition.
	/// </summary>
	private const int RELOCATING_SPEED = 2000;

	#region SerializeField
	[SerializeField]
	private int _viewportSizeX = 0;
	[SerializeField]
	private int _viewportSizeY = 0;
	[SerializeField]
	private int _contentCount = 0;

	[SerializeField]
	private bool _isVertical = false; // true: 세로 스크롤, false: 가로 스크롤
	[SerializeField]
	private bool _isOverScroll = false;
	#endregion

	private Transform _selfTransform = null;
	private CommonTouchInterface _touchInterface = null;

	private Vector3 _touchDownPoint = Vector3.zero;
	private Vector3 _previousPoint = Vector3.zero;

	/// <summary>
	/// Zero-based page that is shown or being moved to; only CaculatePosition changes it.
	/// </summary>
	private int _currentIndex = 0;
	private Vector3 _minPosition = Vector3.zero;
	private Vector3 _maxPosition = Vector3.zero;
	private Vector3 _destination = Vector3.zero;
	/// <summary>
	/// Sum of the drag deltas along the scroll axis since the last release, in screen pixels.
	/// </summary>
	private float _totalMovingPoint = 0f;

	private bool _isDraging = false;
	private bool _isScrolling = false;
	private bool _isCameraScroll = false;

	void OnDestroy()
	{
		ReleaseSelf();
	}

	public void ReleaseSelf()
	{
		_selfTransform = null;
		_touchInterface = null;
	}

	#region MonoBehaviour
	void Awake()
	{
		_selfTransform = transform;

		_currentIndex = 0;
	}

	void Start()
	{
		_touchInterface = CameraUtil.instance.commonTouchInterface;
		if( null != _touchInterface )
		{
			_touchInterface.AddListener( this );
		}

		// For a camera, the screen size replaces the serialized viewport values.
		_isCameraScroll = _selfTransform.Equals( Camera.main.transform );
		if( _isCameraScroll )
		{
			_viewportSizeX = (int)CameraUtil.instance.screenWidth;
			_viewportSizeY = (int)CameraUtil.instance.screenHeight;
		}

		// Example: horizontal content with 3 pages of 800 runs from start - 1600 (minimum) to
		// start (maximum); a camera covers start to start + 1600.
		_minPosition = _selfTransform.position;
		_maxPosition = _selfTransform.position;
		_destination = _minPosition;

		if( false == _isVertical ) // 가로 스크롤
		{
			if( _isCameraScroll )
			{
				_maxPosition.x += (_contentCount - 1) * _viewportSizeX;
			}
			else
			{
				_minPosition.x -= (_contentCount - 1) * _viewportSizeX;
			}
		}
		else // 세로 스트롤
		{
			if( _isCameraScroll )
			{
				_maxPosition.y += (_contentCount - 1) * _viewportSizeY;
			}
			else
			{
				_minPosition.y -= (_contentCount - 1) * _viewportSizeY;
			}
		}
	}

	void Update()
	{
		if( _isScrolling )
		{
			UpdatePosition();
		}
	}
	#endregion

	#region privates
	/// <summary>
	/// Rebuilds the range from its fixed end, the minimum for a camera and the maximum for content,
	/// using the new count. _currentIndex and _destination are left as they are; the transform only
	/// jumps to the maximum when the current page no longer exists.
	/// </summary>
	public void SetContentCount( int count )
	{
		_contentCount = count;

		if( _isCameraScroll )
		{
			_maxPosition = _minPosition;
		}
		else
		{
			_minPosition = _maxPosition;
		}

		if( false == _isVertical ) // 가로 스크롤
		{
			if( _isCameraScroll )
			{
				_maxPosition.x += (_contentCount - 1) * _viewportSizeX;
			}
			else
			{
				_minPosition.x -= (_contentCount - 1) * _viewportSizeX;
			}
		}
		else // 세로 스트롤
		{
			if( _isCameraScroll )
			{
				_maxPosition.y += (_contentCount - 1) * _viewportSizeY;
			}
			else
			{
				_minPosition.y -= (_contentCount - 1) * _viewportSizeY;				
			}
		}

		if( _currentIndex + 1 > _contentCount )
		{
			_selfTransform.position = _maxPosition;
		}
		else
		{}
	}

	private void InitValue()
	{
		if( 0 > _viewportSizeX ) _viewportSizeX = 0;
		if( 0 > _viewportSizeY ) _viewportSizeY = 0;
	}

	/// <summary>
	/// Applies the screen-space movement since the last point directly as world units, reversed for
	/// a camera so the content follows the finger; without over-scroll the position is clamped to
	/// the range.
	/// </summary>
	private void Draging( Vector3 currentPoint )
	{
		Vector3 position = _selfTransform.position;
		Vector3 movePoint = Camera.main.WorldToScreenPoint( currentPoint );

		if( false == _isVertical ) // 가로 스크롤
		{
			float movedX = movePoint.x - _previousPoint.x;
			if( _isCameraScroll )
			{
				position.x -= movedX;
			}
			else
			{
				position.x += movedX;
			}

			if( false == _isOverScroll )
			{
				if( position.x < _minPosition.x )
				{
					position.x = _minPosition.x;
				}
				else if( position.x > _maxPosition.x )
				{
					position.x = _maxPosition.x;
				}
				else
				{}
			}
			
			_totalMovingPoint += movedX;
		}
		else // 세로 스트롤
		{
			float movedY = movePoint.y - _previousPoint.y;
			if( _isCameraScroll )
			{
				position.y -= movedY;
			}
			else
			{
				position.y += movedY;
			}

			if( false == _isOverScroll )
			{
				if( position.y < _minPosition.y )
				{
					position.y = _minPosition.y;
				}
				else if( position.y > _maxPosition.y )
				{
					position.y = _maxPosition.y;
				}
				else
				{}
			}

			_totalMovingPoint += movedY;
		}

		_selfTransform.position = position;
		_previousPoint = movePoint;
	}

	/// <summary>
	/// A drag past a quarter of the viewport turns one page: with an 800 viewport, -250 goes to the
	/// next page and +250 to the previous one. Anything in between leaves the destination as it
	/// was, and a turn past either end resets it to that end, so the transform snaps back.
	/// </summary>
	private void CaculatePosition()
	{
		if( false == _isVertical ) // 가로 스크롤
		{
			float standardLeft = -( _viewportSizeX * 0.25f );
			float standardRight = ( _viewportSizeX * 0.25f );
			
			if( _totalMovingPoint < standardLeft ) //다음으로
			{
				if( _contentCount == _currentIndex + 1 ) // 마지막 페이지면
				{
					if( _isCameraScroll )
					{
						_destination = _maxPosition;
					}
					else
					{
						_destination = _minPosition;
					}
				}
				else
				{
					if( _isCameraScroll )
					{
						_destination.x += _viewportSizeX;
					}
					else
					{
						_destination.x -= _viewportSizeX;
					}

					++_currentIndex;
				}
			}
			else if( _totalMovingPoint > standardRight ) // 이전으로
			{
				if( 0 == _currentIndex) // 맨처음 페이지면
				{
					if( _isCameraScroll )
					{
						_destination = _minPosition;
					}
					else
					{
						_destination = _maxPosition;
					}
				}
				else
				{
					if( _isCameraScroll )
					{
						_destination.x -= _viewportSizeX;
					}
					else
					{
						_destination.x += _viewportSizeX;
					}

					--_currentIndex;
				}
			}
			else
			{}
		}
		else // 세로 스트롤
		{
			float standardLeft = -( _viewportSizeY * 0.25f );
			float standardRight = ( _viewportSizeY * 0.25f );
			
			if( _totalMovingPoint < standardLeft ) //다음으로
			{
				if( _contentCount == _currentIndex + 1 ) // 마지막 페이지면
				{
					if( _isCameraScroll )
					{
						_destination = _maxPosition;
					}
					else
					{
						_destination = _minPosition;
					}
				}
				else
				{
					if( _isCameraScroll )
					{
						_destination.y += _viewportSizeY;
					}
					else
					{
						_destination.y -= _viewportSizeY;
					}
					
					++_currentIndex;
				}
			}
			else if( _totalMovingPoint > standardRight ) // 이전으로
			{
				if( 0 == _currentIndex ) // 맨처음 페이지면
				{
					if( _isCameraScroll )
					{
						_destination = _minPosition;
					}
					else
					{
						_destination = _maxPosition;
					}
				}
				else
				{
					if( _isCameraScroll )
					{
						_destination.y -= _viewportSizeY;
					}
					else
					{
						_destination.y += _viewportSizeY;
					}
					
					--_currentIndex;
				}
			}
			else
			{}
		}

		// Always starts the snap, even when the destination has not changed.
		_isScrolling = true;

		_totalMovingPoint = 0f;
	}

	/// <summary>
	/// Moves along the scroll axis only, by 2000 times the frame time, and lands exactly once
	/// within one step; scrolling stops when the distance is 0.1 units or less. The z coordinate is
	/// written as 0.
	/// </summary>
	private void UpdatePosition()
	{
		float v = Vector3.Distance( _destination, _selfTransform.position );
		if( 0.1f < v )
		{
			float distancePerFrame = RELOCATING_SPEED * Time.deltaTime;
			
			float tempX = _selfTransform.position.x;
			float tempY = _selfTransform.position.y;

			float absoluteX = Mathf.Abs( _destination.x - tempX );
			float absoluteY = Mathf.Abs( _destination.y - tempY );
			
			float boundaryX = distancePerFrame;
			float boundaryY = distancePerFrame;
			
			if( false == _isVertical ) // 가로 스크롤
			{
				if( tempX != _destination.x ) // 좌우겠지
				{
					if( absoluteX <= boundaryX )
					{
						tempX = _destination.x;
					}
					else if( tempX > _destination.x )
					{
						tempX -= distancePerFrame;
					}
					else
					{
						tempX += distancePerFrame;
					}
				}
			}
			else // 세로 스트롤
			{
				if( tempY != _destination.y ) // 상하겠지
				{
					if( absoluteY <= boundaryY )
					{
						tempY = _destination.y;
					}
					else if( tempY > _destination.y )
					{
						tempY -= distancePerFrame;
					}
					else
					{
						tempY += distancePerFrame;
					}
				}
			}			

			_selfTransform.position = new Vector3( tempX, tempY );
		}
		else
		{
			_selfTransform.position = new Vector3( _destination.x, _destination.y );
			_isScrolling = false;
		}
	}
	#endregion

	#region ITouchInterface
	public void PressedButton( Vector3 position, TouchState state, Transform transform )
	{
		switch( state )
		{
		case TouchState.Began:
			_touchDownPoint = position;
			_isDraging = false;
			break;
		case TouchState.Move:
			if( false == _isDraging )
			{
				// A drag starts only after the touch moves more than 15 units from where it began,
				// so taps do not scroll; screen coordinates are tracked from that point.
				float movedLength = Vector3.Distance( _touchDownPoint, position );
				if( 15 < movedLength )
				{
					_isDraging = true;
					_previousPoint = Camera.main.WorldToScreenPoint( position );
				}
			}
			else
			{
				Draging( position );
			}
			break;
		case TouchState.End:
			// A release that never became a drag leaves the page unchanged.
			if( _isDraging )
			{
				CaculatePosition();
				_isDraging = false;
			}
			else
			{}
			break;
		}
	}
	#endregion
}
