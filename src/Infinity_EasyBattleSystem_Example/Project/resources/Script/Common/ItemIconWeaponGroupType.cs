/*
 * Weapon icon groups Normal, Rare, Unique (0 to 2); Max is 3.
 */
using UnityEngine;

public enum ItemIconWeaponGroupType
{
	Normal = 0,
	Rare,
	Unique,
	
	Max,
}
