/*
 * Stores a fixed rectangle given as left, right, down and up bounds, and returns random X or Y
 * positions inside it.
 */
using UnityEngine;

public sealed class DividedAreaCoordinate
{
	private float _left = 0;
	private float _right = 0;
	private float _down = 0;
	private float _up = 0;

	public DividedAreaCoordinate( float left, float right, float down, float up )
	{
		_left = left;
		_right = right;
		_down = down;
		_up = up;
	}

	#region GetX,Y
	public float left { get { return _left; } }
	public float right { get { return _right; } }
	public float down { get { return _down; } }
	public float up { get { return _up; } }
	#endregion

	public float GetRandomX()
	{
		// The float overload of UnityEngine's Random.Range can return either bound.
		float randomX = Random.Range( _left, _right );

		return randomX;
	}

	public float GetRandomY()
	{
		float randomY = Random.Range( _down, _up );

		return randomY;
	}
}
