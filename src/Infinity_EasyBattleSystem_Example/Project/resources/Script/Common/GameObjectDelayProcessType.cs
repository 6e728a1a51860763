/*
 * Three actions on a game object: Enable (0), Disable (1), Destroy (2).
 */
using UnityEngine;

public enum GameObjectDelayProcessType
{
	Enable = 0,
	Disable,
	Destroy,
}
