public enum AchievementStateType
{
	/// <summary>
	/// 업적은 닫혀 있다.
	/// 업적 닫혀 있음
	/// </summary>
	Close,

	/// <summary>
	/// 업적을 달성했다.
	/// 업적 달성 마침 상태
	/// </summary>
	Clear,

	/// <summary>
	/// 업적을 보상 받기 완료.
	/// 업적 달성 및 보상 완료 상태
	/// </summary>
	Reward,
}
