/*
 * Healing amount modes: Multiple (0), Percent (1), Fixed (2).
 */
using UnityEngine;


public enum HealingType
{
	Multiple = 0,
	Percent,
	Fixed,
}
