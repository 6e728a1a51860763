using UnityEngine;

// Note: 몬스터에게 적의 인덱스(100 단위)를 부여한다.
public enum EnemyType
{
	/// <summary>
	/// Each Description holds the prefab path for that monster, so moving or renaming the prefab
	/// means updating the string here. Values are explicit, so reordering members keeps their
	/// numbers.
	/// </summary>
	[System.ComponentModel.Description("Prefab/Characters/Monsters/Orc/Orc_Swordman")]	Orc_Swordman = 200,			// Note: 오크 - 보병
	[System.ComponentModel.Description("Prefab/Characters/Monsters/Orc/Orc_Axe")]		Orc_Axe = 201,				// Note: 오크 - 도끼
	[System.ComponentModel.Description("Prefab/Characters/Monsters/Orc/Orc_Archer")]	Orc_Archer = 202,			// Note: 오크 - 궁수
	[System.ComponentModel.Description("Prefab/Characters/Monsters/Orc/Orc_Mage")]		Orc_Mage = 203,				// Note: 오크 - 마법사
	[System.ComponentModel.Description("Prefab/Characters/Monsters/Orc/Orc_Wizard")]	Orc_Wizard = 204,			// Note: 오크 - 대마법사
	[System.ComponentModel.Description("Prefab/Characters/Monsters/Orc/Orc_Warrior")]	Orc_Warrior = 205,			// Note: 오크 - 도끼병
	
	/// <summary>
	/// Trolls, skeletons and the Etc prefabs continue the same 200 range; the next free regular
	/// value is 216.
	/// </summary>
	[System.ComponentModel.Description("Prefab/Characters/Monsters/Troll/Troll_Archer")]	Troll_Archer = 206,			// Note: 트롤 - 궁수
	[System.ComponentModel.Description("Prefab/Characters/Monsters/Troll/Troll_Swordman")]	Troll_Swordman = 207,		// Note: 트롤 - 기사
	[System.ComponentModel.Description("Prefab/Characters/Monsters/Troll/Troll_Warrior")]	Troll_Warrior = 208,		// Note: 트롤 - 창병
	
	[System.ComponentModel.Description("Prefab/Characters/Monsters/Skeleton/Skeleton_Archer")]	Skeleton_Archer = 209,	// Note: 스켈레톤 - 궁수
	[System.ComponentModel.Description("Prefab/Characters/Monsters/Skeleton/Skeleton_Knight")]	Skeleton_Knight = 210,	// Note: 스켈레톤 - 기사
	[System.ComponentModel.Description("Prefab/Characters/Monsters/Skeleton/Skeleton_Mage")]	Skeleton_Mage = 211,	// Note: 스켈레톤 - 마법사
	[System.ComponentModel.Description("Prefab/Characters/Monsters/Skeleton/Skeleton_Swordman")] Skeleton_Swordman = 212,	// Note: 스켈레톤 - 검
	[System.ComponentModel.Description("Prefab/Characters/Monsters/Skeleton/Skeleton_Wizard")]	Skeleton_Wizard = 213,	// Note: 스켈레톤 - 대마법사
	/// <summary>
	/// Golem_Tree and Box_Goblin have prefabs under Etc but keep regular 200-range numbers.
	/// </summary>
	[System.ComponentModel.Description("Prefab/Characters/Monsters/Etc/Golem_Tree")]	Golem_Tree = 214,			// Note: 골렘
	[System.ComponentModel.Description("Prefab/Characters/Monsters/Etc/Box_Goblin")] 	Box_Goblin = 215,			// Note: 박스고블린
	
	//BossMonsters
	[System.ComponentModel.Description("Prefab/Characters/Monsters/Boss/Orc_Hero")]			Orc_Hero = 300,				// Note: 오크 - 대장
	/// <summary>
	/// Bosses start at 300, one hundred above regular monsters, in line with the index note above
	/// the enum; they end with Inanna at 309.
	/// </summary>
	[System.ComponentModel.Description("Prefab/Characters/Monsters/Boss/Bomb_Goblin")]		Bomb_Goblin = 301,			// Note: 폭탄 고블린
	[System.ComponentModel.Description("Prefab/Characters/Monsters/Boss/Orc_Hero_Wizard")]	Orc_Hero_Wizard = 302,		// Note: 오크 - 대장 대마법사
	[System.ComponentModel.Description("Prefab/Characters/Monsters/Boss/Ariana_Boss")]		Ariana_Boss = 303,			// Note: 아리아나(보스)
	[System.ComponentModel.Description("Prefab/Characters/Monsters/Boss/Troll_Hero")]		Troll_Hero = 304,			// Note: 트롤 - 대장
	[System.ComponentModel.Description("Prefab/Characters/Monsters/Boss/Stone_Golem")]		Stone_Golem = 305,			// Note: 스톤 골렘
	[System.ComponentModel.Description("Prefab/Characters/Monsters/Boss/Assassin_Boss")]	Assassin_Boss = 306,			// Note: 어쌔신 보스
	[System.ComponentModel.Description("Prefab/Characters/Monsters/Boss/Skeleton_Hero")]	Skeleton_Hero = 307,			// Note: 스켈레톤 - 해골왕
	[System.ComponentModel.Description("Prefab/Characters/Monsters/Boss/Oculus")]			Oculus = 308,				// Note: 오큘러스
	[System.ComponentModel.Description("Prefab/Characters/Monsters/Boss/Inanna")]			Inanna = 309,				// Note: 이난나
}
