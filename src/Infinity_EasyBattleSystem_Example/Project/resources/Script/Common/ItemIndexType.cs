using UnityEngine;

public enum ItemIndexType
{
	/// <summary>
	/// Each group starts at an explicit value and counts up by position. An entry added to a group
	/// must still end below the next group's start, or two items share a number.
	/// </summary>
	None = -1,

	/// <summary>
	/// None is -1, so the two-handed swords take 0 to 10.
	/// </summary>
	RustySword,				// Note: 양손검	외날검
	SteelSword,				// Note: 양손검	외날검
	BastardSword,			// Note: 양손검	외날검

	Claymore,				// Note: 양손검	쌍날검
	Morglay,				// Note: 양손검	쌍날검
	
	VulcanSword,			// Note: 양손검	특별한 효과
	FalconSword,			// Note: 크릿확률 증가
	DragonSword,			// Note: 화염검
	PoisonSword,			// Note: 독공격
	Arondight,				// Note: 불사의 몸
	Inabeleth,				// Note: 얼티밋 스킬
	
	/// <summary>
	/// Knight weapons take 20 to 30.
	/// </summary>
	BronzeSword = 20,		// Note: 기사 & 한손검	외날검
	Flambard,				// Note: 기사 & 한손검	외날검
	Gladius,				// Note: 기사 & 한손검	외날검
	VikingSword,			// Note: 기사 & 한손검	외날검
	
	IceSword,				// Note: 기사 & 한손검	쌍날검
	WindSword,				// Note: 기사 & 한손검	쌍날검
	
	Winterer,				// Note: 기사	특별한 효과
	
	DivineSword,			// Note: 기사	특별한 효과
	Aranruth,				// Note: 기사 & 아란루스	특별한효과 + 아란루스의 스킬
	Laevateinn,				// Note: 기사 & 레바테인		특별한효과 + 레바테인의 스킬
	Inavalefor,				// Note: 기사	얼티밋 스킬
	
	/// <summary>
	/// Bows take 40 to 50.
	/// </summary>
	WoodenBow = 40,			// Note: 아처 & 활
	HunterBow,				// Note: 아처 & 활
	SilverBow,				// Note: 아처 & 활
	GoldBow,				// Note: 아처 & 활
	MeteorBow,				// Note: 아처 & 활
	
	GuardianBow,			// Note: 아처 & 수호자의 활		특별한 효과
	FrostBow,				// Note: 아처 & 얼음의 활		특별한 효과		
	Sarnga,					// Note: 아처 & 사르강			특별한 효과 + 사르강의 스킬
	
	SpiritBow,				// Note: 아처 & 정령궁			특별한 효과 + 정령궁의 스킬
	Epeiros,				// Note: 아처 & 에페이로스		특별한효과 + 에페이로스의 스킬
	Inamarbas,				// Note: 아처				얼티밋 스킬
	
	/// <summary>
	/// Rods take 60 to 71.
	/// </summary>
	ApprenticeRod = 60,		// Note: 메이지 & 지팡이	마법사 전용
	OakRod,					// Note: 메이지 & 지팡이	마법사 전용
	AshRod,					// Note: 메이지 & 지팡이	마법사 전용
	MithrilRod,				// Note: 메이지 & 지팡이	마법사 전용
	
	FairyRod,				// Note: 메이지 & 요정의 지팡이	특별한 효과
	HolyRod,				// Note: 메이지 & 성스러운 지팡이	특별한 효과
	SageRod,				// Note: 메이지 & 현자의 지팡이	특별한 효과
	WispRod,				// Note: 메이지 & 위습의 지팡이	특별한 효과
	IgnisRod,				// Note: 메이지 & 이그니스의 지팡이	특별한 효과
	
	Mysteltainn,			// Note: 메이지 & 메텔테인		특별한 효과 + 메텔테인의 스킬
	Inabuer,				// Note: 메이지 & 이나부에르	특별한 효과 + 이나부에르의 스킬
	Inavassago,				// Note: 메이지	얼티밋 스킬
	
	/// <summary>
	/// Staves take 80 to 89.
	/// </summary>
	ApprenticeStaff = 80,	// Note: 위저드 & 지팡이	마법사 전용
	OakStaff,				// Note: 위저드 & 지팡이	마법사 전용
	AshStaff,				// Note: 위저드 & 지팡이	마법사 전용
	MithrilStaff,			// Note: 위저드 & 지팡이	마법사 전용
	
	WizardStaff,			// Note: 위저드 & 마법사의 지팡이	특별한 효과
	ContractStaff,			// Note: 위저드 & 계약자의 지팡이	특별한 효과
	DestructionStaff,		// Note: 위저드 & 파괴의 지팡이	특별한 효과
	
	Kerykeion,				// Note: 위저드 & 케리케이온		특별한 효과 + 케리케이온의 스킬
	Ganbantein,				// Note: 위저드 & 간반테인	특별한 효과 + 간반테인의 스킬
	Inacusion,				// Note: 위저드 & 이너큐젼	특별한 효과 + 이너큐젼의 스킬
	
	/// <summary>
	/// Samurai blades take 100 to 107.
	/// </summary>
	DuelBlade = 100,		// Note: 사무라이 & 검 & 한손검	외날검
	Zweihander,				// Note: 사무라이 & 검 & 양손검	쌍날검
	DragonSlayer,			// Note: 사무라이 & 검 & 양손검	쌍날검
	
	EfreetBlade,			// Note: 사무라이 & 검 & 효과	효과
	BerserkerBlade,			// Note: 사무라이 & 검 & 효과	효과
	CrimsonBlade,			// Note: 사무라이 & 검 & 효과	효과
	
	Balisarda,				// Note: 사무라이 & 검 & 망치		특별한 효과
	Inaagares,				// Note: 사무라이 & 검	얼티밋 스킬
	
	/// <summary>
	/// Assassin weapons take 120 to 124.
	/// </summary>
	Dirk = 120,				// Note: 어쌔신 & 단검	단검
	Sting,					// Note: 어쌔신 & 단검	단검
	Jamadahar,				// Note: 어쌔신 & 건
	
	Azoth,					// Note: 어쌔신 & 아조스		특별한 효과 + 아조스의 스킬
	Inasitri,				// Note: 어쌔신 & 이너시트리	특별한 효과 + 이너시트리의 스킬
	
	/// <summary>
	/// Heavy armour takes 140 to 150.
	/// </summary>
	BanddedMail = 140,		// Note: 중갑
	ChainMail,				// Note: 중갑
	RingMail,				// Note: 중갑
	ScaleMail,				// Note: 중갑
	SplintMail,				// Note: 중갑
	
	WarriorArmor,			// Note: 중갑	특별한 방어구
	VictoryArmor,			// Note: 중갑	특별한 방어구
	DestroyerArmor,			// Note: 중갑	특별한 방어구
	LionheartArmor,			// Note: 중갑	특별한 방어구
	ImmortalArmor,			// Note: 중갑	특별한 방어구
	MortalArmor,			// Note: 중갑	특별한 방어구
	
	/// <summary>
	/// Light armour takes 160 to 170.
	/// </summary>
	HideArmor = 160,		// Note: 경갑
	LeatherArmor,			// Note: 경갑
	Brigandine,				// Note: 경갑
	PaddedArmor,			// Note: 경갑
	StuddedArmor,			// Note: 경갑
	
	DarkArmor,				// Note: 경갑		효과
	BondageArmor,			// Note: 경갑		효과
	PunicaArmor,			// Note: 경갑		효과
	BloodArmor,				// Note: 경갑		효과
	LavolasArmor,			// Note: 경갑		효과
	DestructionArmor,		// Note: 경갑		효과
	
	/// <summary>
	/// Robes take 180 to 190.
	/// </summary>
	OldRobe = 180,			// Note: 메이지 & 로브
	TravellerRobe,			// Note: 메이지 & 로브
	CottonRobe,				// Note: 메이지 & 로브
	SilkRobe,				// Note: 메이지 & 로브
	AncientRobe,			// Note: 메이지 & 로브
	
	ShadowRobe,				// Note: 메이지 & 로브		효과
	RedwolfRobe,			// Note: 메이지 & 로브		효과
	DragonRobe,				// Note: 메이지 & 로브		효과
	BlacknightRobe,			// Note: 메이지 & 로브		효과
	DumnezeulRobe,			// Note: 메이지 & 로브		효과
	ImmortalRobe,			// Note: 메이지 & 로브		효과
	
	
	/// <summary>
	/// Accessories, with the books, run from 200 past 220 up to 235. Only 236 to 239 stay free
	/// before RandomBox.
	/// </summary>
	CopperBracelet = 200,	// Note: 장신구
	DirtyPendant,			//		장신구
	MuscleBelt,				//		장신구
	RingOfPower,			//		장신구
	ThiefGloves,			//		장신구
	HunterShoes,			//		장신구
	BloodStone,				//		장신구
	SkullMedal,				//		장신구
	ChloeCharm,				//		장신구
	ChampionBelt,			//		장신구
	StarPendant,			//		장신구
	CurseRing,				//		장신구
	StormStone,				//		장신구
	GuardianAmulet,			//		장신구
	FourLeafClover,			//		장신구
	SilverCloves,			//		장신구
	PendantOfTime,			//		장신구
	DevilRing,				//		장신구
	Laurel,					//		장신구
	WrathRings,				//		장신구
	GoddessMedal,			//		장신구
	
	/// <summary>
	/// The added accessories continue at 221 and run through OculusRing at 233.
	/// </summary>
	AncientMagicstone,		//		새로 추가되는 신규 장신구
	WolfClaws,
	Draupnir,
	ElementalStone,
	DollCurse,
	TrollBlood,
	SepirothPendant,
	GolemNucleus,
	SpiritsBone,
	SatanicPendant,
	CrystalOfContract,
	Brisingamen,
	OculusRing,
	
	/// <summary>
	/// BookOfExpeience is 234 and BookOfHero is 235.
	/// </summary>
	BookOfExpeience,
	BookOfHero,
	
	RandomBox = 240,
	
	/// <summary>
	/// Symbol items take 300 to 311.
	/// </summary>
	SpiritOfSefiroth = 300,		// Note: 심볼 아이템은 300번대로..
	RingOfIesod,				// Note: 이소드
	PledgeOfBell,				// Note: 벨의 약속
	Wingjesod,					// Note: 날개 - 이소드
	Wingkether,					// Note: 날개 - 크레테르
	Winghod,					// Note: 날개 - 후테트
	Wingbinah,					// Note: 날개 - 비나
	Winghochma,					// Note: 날개 - 호추마
	Wingjevura,					// Note: 날개 - 제수라
	NecklaceOfAzda,				// Note: 목걸이 - 아즈다
	EarringOfAriman,			// Note: 귀걸이 - 아리만
	BlessOfAias,				// Note: 축복반지 - 아이아스
	
	
	/// <summary>
	/// Max is 312, one past the highest item. It is not a count, because the groups leave gaps.
	/// </summary>
	Max
}
