/*
 * Grade combinations for getting items, from Normal (0) to RareUniqueLegend (6).
 */
using UnityEngine;

public enum ItemGettingType
{
	Normal = 0,
	NormalRare,
	NormalRareUnique,
	Rare,
	RareUnique,
	Unique,
	RareUniqueLegend,
}
