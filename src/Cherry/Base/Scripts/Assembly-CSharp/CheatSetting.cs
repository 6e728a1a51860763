/*
 * Groups test and demo switches: most are const, fixed at compile time, while four are static
 * bools that can change while the game runs. stageOpenArea and stageOpenLevel give an area and a
 * level to go with stageOpen.
 */
using UnityEngine;

public class CheatSetting {
	// Release할 때 전 항목 Disable
	// 남아 있는 항목이 없도록!!!!
	
	public const bool testMode = false;
	public const bool demoMode = false;
	public const int monsterKillAddCount = 0;
	public const int bossKillAddCount = 0;
	public const int arena02KillAddCount = 0;
	public const int healWindAddCount = 0;
	public const int invisibleSwordAddCount = 0;
	public const int stealCurrencyAddCount = 0;
	public const int pubVisitCount = 0;
	
	public const bool mainMenuReset = false;

	public const bool blackMarketEnable = false;
	public const bool stageClearMenu = false;
	public const bool alwaysShowDirection = false;
	public const bool itemCostTest = false;
	public const bool ownAllItems = false;
	
	/// <summary>
	/// Unlike the constants above, these static fields can be set by other code at run time.
	/// </summary>
	public static bool unbeatable = false;
	public static bool skillCooltimeOne = false;
	public static bool oneShotOneKill = false;
	public static bool topItemDropOnly = false;

	public const bool stageOpen = false;
	public const StageSelectAreaType stageOpenArea = StageSelectAreaType.NFArea;
	public const int stageOpenLevel = 19;
}
