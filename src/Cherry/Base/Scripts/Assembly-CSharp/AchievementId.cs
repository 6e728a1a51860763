/// <summary>
/// Gives each achievement a consecutive integer from 0 in declaration order, with None at -1
/// standing for no achievement and Max placed after the last real entry. Because the numbers follow
/// declaration order, inserting, removing or reordering a member changes the value of every later
/// member, so anything stored or indexed by these numbers has to change with it. Max equals the
/// number of real achievements, since they run from 0 to Max - 1, which makes it usable as an array
/// size or loop bound.
/// </summary>
public enum AchievementId
{
	None = -1,

	WinCountAch01,

	LoseCountAch01,

	LoseCountAch02,

	ShopDealCountAch01,

	EntryCountAch01,

	MonsterKillCountAch01,

	MonsterKillCountAch02,

	MonsterKillCountAch03,

	MonsterKillCountAch04,

	MonsterKillCountAch05,

	MonsterKillCountAch06,

	MonsterKillCountAch07,

	GoldAcquisitionAch01,

	GoldUseAch01,

	AttackingSameMonsterAch01,

	SkillUseCountAch01,

	SkillUseCountAch02,

	PlayTimeAch01,

	PlayTimeAch02,

	KalrieonKillCountAch01,

	RaumKillCountAch01,

	SanguisKillCountAch01,

	LabolasKillCountAch01,

	HauresKillCountAch01,

	AstarothKillCountAch01,

	OculusKillCountAch01,

	LevelUpAch01,

	GameClearCountAch01,

	AllStageClearAch01,

	AchievementCountAch01,

	GoldAcquisitionAch02,

	SkillUseCountAch03,

	KalrieonKillCountAch02,

	RaumKillCountAch02,

	SanguisKillCountAch02,

	LabolasKillCountAch02,

	HauresKillCountAch02,

	AstarothKillCountAch02,

	OculusKillCountAch02,

	LevelUpAch02,

	AchievementCountAch02,

	ItemCollectionAch01,

	ItemCollectionAch02,

	SpecialEquipmentAch01,

	SpecialEquipmentAch02,

	SpecialEquipmentAch03,

	SpecialClearAch01,

	SpecialClearAch02,

	SpecialClearAch03,

	SpecialClearAch04,

	SpecialEntryAch01,

	SpecialEntryAch02,

	SpecialEntryAch03,

	BuildingVisitCountAch01,

	HiredCountAch01,

	ConditionEffectTimeAch01,

	StealCurrencyAch01,

	GameClearCountAch02,

	GameClearCountAch03,

	InannaKillCountAch01,

	InannaKillCountAch02,

	MonsterKillCountAch08,

	MonsterKillCountAch09,

	Arena02KillCountAch01,

	Arena02KillCountAch02,

	ItemCollectionAch03,


	Max,
}
