/*
 * Moves a transform in a straight line toward an x/y target at a set speed each frame, notifying a
 * listener when movement starts and ends. Move fixes the target and per-axis weights, Update calls
 * UpdatePosition while active, and Stop cancels silently by making the current position the
 * target.
 */
using UnityEngine;

public sealed class SimpleMoving : MonoBehaviour
{
	private Transform _selfTransform;
	
	private bool _isActive;
	private int _movingSpeed;
	private Vector3 _destination;
	
	private float _weightX;
	private float _weightY;
	
	private ISimpleMovingListener _listener;
	
	public bool isActive
	{
		get { return _isActive; }
	}
	
	public ISimpleMovingListener listener
	{
		set { _listener = value; }
	}
	
	#region +++++ event method +++++
	public void ReleaseSelf()
	{
		_selfTransform	= null;
		_listener		= null;
	}
	
	private void Awake()
	{
		_selfTransform = transform;
	}
	
	private void Start()
	{
	}
	
	private void Update()
	{
		if (_isActive)
		{
			UpdatePosition();
		}
	}
	#endregion
	
	#region +++++ private method +++++
	public void Stop()
	{
		_isActive		= false;
		_destination	= _selfTransform.position;
		_weightX		= 0f;
		_weightY		= 0f;
		_movingSpeed	= 0;
	}
	
	/// <summary>
	/// The longer axis gets weight 1 and the shorter gets its distance ratio, so both arrive
	/// together: a 300 by 100 move gives weightY 1/3, and at speed 300 with deltaTime 0.02 each
	/// frame moves 6 in x and 2 in y. Equal distances, including zero, leave both weights at 1
	/// without dividing.
	/// </summary>
	public void Move(Vector3 destination, int speed, ISimpleMovingListener listener)
	{
		_listener		= listener;
		
		_destination.x	= destination.x;
		_destination.y	= destination.y;
		_movingSpeed	= speed;
		
		_weightX = 1f;
		_weightY = 1f;
		
		float distanceX = Mathf.Abs(_destination.x - _selfTransform.position.x);
		float distanceY = Mathf.Abs(_destination.y - _selfTransform.position.y);
		
		if (distanceX > distanceY)
		{
			_weightY = distanceY / distanceX;
		} else if (distanceX < distanceY)
		{
			_weightX = distanceX / distanceY;
		}

		_isActive = true;

		if (null != _listener)
		{
			_listener.StartMoving(this);
		}
	}
	
	private void UpdatePosition()
	{
		float distance = Vector3.Distance(_destination, _selfTransform.position);

		// Snaps once the distance is within POSITION_GAP (0.1); each axis also snaps when its
		// remaining distance is no more than its step.
		if( Values.POSITION_GAP < distance )
		{
			float movingValue = _movingSpeed * Time.deltaTime;
			
			float curX = _selfTransform.position.x;
			float curY = _selfTransform.position.y;
			
			float distanceX = Mathf.Abs(_destination.x - curX);
			float distanceY = Mathf.Abs(_destination.y - curY);
			
			float movingX = movingValue * _weightX;
			float movingY = movingValue * _weightY;
			
			
			if (curX != _destination.x)
			{
				if (distanceX <= movingX)
				{
					curX = _destination.x;
				} else if (curX > _destination.x)
				{
					curX -= movingX;
				} else
				{
					curX += movingX;
				}
			}
			if (curY != _destination.y)
			{
				if (distanceY <= movingY)
				{
					curY = _destination.y;
				} else if (curY > _destination.y)
				{
					curY -= movingY;
				} else
				{
					curY += movingY;
				}
			}
			
			// The two-argument constructor sets z to 0.
			_selfTransform.position = new Vector3(curX, curY);
		} else
		{
			_selfTransform.position = new Vector3(_destination.x, _destination.y);
			_isActive = false;

			if (null != _listener)
			{
				_listener.EndMoving(this);
			}
		}
	}
	#endregion
}
