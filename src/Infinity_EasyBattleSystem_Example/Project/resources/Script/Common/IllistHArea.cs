/*
 * Horizontal areas: Left (0), Center (1), Right (2).
 */
using UnityEngine;

public enum IllistHArea {
	Left = 0,
	Center,
	Right,
}
