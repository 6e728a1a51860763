/*
 * Faces and sprite slots share order, so Happy through Boredom are 1 to 6 in both.
 */
using UnityEngine;

public enum IllustFaceType
{
	Normal = 0,
	Happy,
	Sadness,
	Anger,
	Fright,
	Pain,
	Boredom,
}

public enum IllustSpriteType
{
	BasePortrait = 0,
	Happy,
	Sadness,
	Anger,
	Fright,
	Pain,
	Boredom,
	
	Max,
}
