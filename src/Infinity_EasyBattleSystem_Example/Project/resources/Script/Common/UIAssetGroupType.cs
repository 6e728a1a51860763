/*
 * Game UI asset groups numbered 0 to 3, with Max equal to 4.
 */
using UnityEngine;

public enum GameUIAssetGroupType
{
	ShadowGroup = 0,
	HPBarGroup,
	UIObjectGroup,
	RewardGroup,

	Max,
}
