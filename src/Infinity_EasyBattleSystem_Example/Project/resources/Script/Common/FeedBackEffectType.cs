/*
 * DrainBlood is the only feedback effect kind, valued 0.
 */
using UnityEngine;

public enum FeedBackEffectType
{
	DrainBlood = 0,
}
