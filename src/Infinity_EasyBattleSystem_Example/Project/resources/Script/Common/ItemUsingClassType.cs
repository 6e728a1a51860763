using UnityEngine;

/// <summary>
/// None is -1 and Common is 0; the armour types AR_Heavy to AR_Robe are 8 to 10.
/// </summary>
public enum ItemUsingClassType
{
	None = -1,
	Common = 0,		// Note: 모든 클래스가 사용할 수 있는 무구
	Swordman,		// Note: 검사 계열
	Knight,			// Note: 기사 계열
	Berserker,		// Note: 광전사
	Archer,			// Note: 궁수 계열
	Wizard,			// Note: 마법사
	Mage,			// Note: 메이지
	Assassin,		// Note: 어쌔신
	AR_Heavy,		// Note: 중갑
	AR_Light,		// Note: 경갑
	AR_Robe,		// Note: 로브
}
