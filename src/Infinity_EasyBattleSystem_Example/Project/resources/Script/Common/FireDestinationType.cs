/*
 * Firing destination kinds, with None at 0 as the default value.
 */
using UnityEngine;


public enum FireDestinationType
{
	None = 0,
	Center,
	Land,
}
