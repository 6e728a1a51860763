/*
 * Image object kinds: Sprite (0) or Text (1).
 */
using UnityEngine;

public enum ImageObjectType
{
	Sprite = 0,
	Text,
}
