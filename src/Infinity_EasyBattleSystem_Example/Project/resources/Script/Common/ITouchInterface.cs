/*
 * Button press handler given the position, touch state and pressed transform.
 */
using UnityEngine;

public interface ITouchInterface
{
	void PressedButton( Vector3 position, TouchState state, Transform transform );
}
