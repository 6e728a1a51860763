public enum AchievementType
{
	/// <summary>
	/// 승리 횟수
	/// </summary>
	WinCount,

	/// <summary>
	/// 패배 횟수
	/// </summary>
	LoseCount,

	/// <summary>
	/// 상점 거래 횟수
	/// </summary>
	ShopDealCount,

	/// <summary>
	/// 용병 고용 횟수
	/// </summary>
	MercenaryEntriedCount,

	/// <summary>
	/// 몬스터 처치 횟수
	/// </summary>
	MonsterKillCount,

	/// <summary>
	/// 골드 획득 횟수
	/// </summary>
	GoldAcquisition,

	/// <summary>
	/// 골드 소비 횟수
	/// </summary>
	GoldUse,

	/// <summary>
	/// 같은 몬스터 반복 공격 횟수
	/// </summary>
	AttackSameMonster,

	/// <summary>
	/// 스킬 사용 횟수
	/// </summary>
	SkillUseCount,

	/// <summary>
	/// 플레이 시간
	/// </summary>
	PlayTime,

	/// <summary>
	/// 보스 처치 횟수
	/// </summary>
	BossKillCount,

	/// <summary>
	/// 레벨업 횟수
	/// </summary>
	LevelUp,

	/// <summary>
	/// 게임 클리어 횟수
	/// </summary>
	GameClearCount,

	/// <summary>
	/// 전 지역 클리어
	/// </summary>
	AllStageClear,

	/// <summary>
	/// 업적 달성 수
	/// </summary>
	AchievementCount,

	/// <summary>
	/// 아이템 수집 횟수
	/// </summary>
	ItemCollection,

	/// <summary>
	/// 특수 장비 수집
	/// </summary>
	SpecialEquipment,

	/// <summary>
	/// 특수 클리어 횟수
	/// </summary>
	SpecialClear,

	/// <summary>
	/// 특수 출현
	/// </summary>
	SpecialEntry,

	/// <summary>
	/// 건물 방문 횟수
	/// </summary>
	BuildingVisitCount,

	/// <summary>
	/// 용병 고용 금액 
	/// </summary>
	HiredCount,

	/// <summary>
	/// 인벤토리 아이템 수
	/// </summary>
	InventoryItemCount,

	/// <summary>
	/// 상태 효과 시간
	/// </summary>
	ConditionEffectTime,

	/// <summary>
	/// 강탈 골드
	/// </summary>
	StealCurrency,

	/// <summary>
	/// 지하에서 몬스터 처치 횟수
	/// </summary>
	Arena02KillCount,

	/// <summary>
	/// 지역 입장 횟수
	/// </summary>
	AreaEnterCount,

	/// <summary>
	/// 캐릭터 만남 횟수
	/// </summary>
	CharacterMeetingCount,

	/// <summary>
	/// 전체 건물 방문
	/// </summary>
	AllBuildingVisit,

	/// <summary>
	/// 설정 변경
	/// </summary>
	SettingChange,
}
