/*
 * Four directions: Left 0, Right 1, Down 2, Up 3.
 */
using UnityEngine;

public enum Location
{
	Left = 0,
	Right,
	Down,
	Up,
}
