/*
 * Equipment categories 0 to 2, with None at -1 and All at 3.
 */
using UnityEngine;

public enum ItemCategoryType
{
	None = -1,
	Weapon,
	Armor,
	Accessory,
	
	All,
}
