/*
 * Four grades from Normal (0) to Legend (3), with Max equal to 4.
 */
using UnityEngine;

public enum GradeType
{
	Normal = 0,
	Rare,
	Unique,
	Legend,
	
	Max,
}
