/*
 * Null and Mercenary share value 0 and compare equal; Enemy is 1.
 */
using UnityEngine;

public enum HPBarType
{
	Null = 0,
	Mercenary = 0,
	Enemy,
}
