using UnityEngine;

/// <summary>
/// Values run 0 to 3 by position, with SefirahBuyList last.
/// </summary>
public enum LinearListType
{
	MercenaryList = 0,		// Note: 메인씬의 모든 용병명단
	MercenaryHireList,		// Note: 런치룸의 고용리스트
	AchievementList,		// Note: 업적 리스트
	SefirahBuyList,
}
