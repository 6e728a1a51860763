/*
 * Side a unit belongs to: Mercenary is 0 and Enemy is 1.
 */
using UnityEngine;

public enum ForceType
{
	Mercenary = 0,
	Enemy,
}
