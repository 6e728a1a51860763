/*
 * Five equipment slots: weapon, armor, three accessories (2 to 4); Max is 5.
 */
using UnityEngine;


public enum ItemSlot
{
	Weapon = 0,
	Armor,
	Accessory0,
	Accessory1,
	Accessory2,
	
	Max,
}
