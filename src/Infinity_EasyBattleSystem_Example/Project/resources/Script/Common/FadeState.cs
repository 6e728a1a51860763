/*
 * Fade direction selector, with None at 0 as the default value.
 */
using UnityEngine;

public enum FadeState
{
	None = 0,

	FadeIn,
	FadeOut,
}
