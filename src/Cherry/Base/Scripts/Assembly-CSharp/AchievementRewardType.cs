public enum AchievementRewardType
{
	/// <summary>
	/// 재화 획득
	/// </summary>
	Currency,

	/// <summary>
	/// 기술 획득
	/// </summary>
	Skill,

	/// <summary>
	/// 아이템 구매 가능
	/// </summary>
	ItemAvailable,
}
