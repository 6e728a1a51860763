/*
 * Invoker roles: None (0), Attacking (1), Support (2).
 */
using UnityEngine;


public enum InvokerDataType
{
	None = 0,
	Attacking,
	Support,
}
