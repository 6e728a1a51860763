/*
 * Item grades 0 to 3 in GradeType's order, None at -1, All at 4.
 */
using UnityEngine;

public enum ItemGradeType
{
	None = -1,
	Normal = 0,
	Rare,
	Unique,
	Legend,
	
	All,
}
