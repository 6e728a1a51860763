/*
 * List caller kinds: None (0), Slot (1), Inven (2).
 */
using UnityEngine;

public enum ListCallerType
{
	None = 0,
	Slot,
	Inven,
}
