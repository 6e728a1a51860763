/*
 * Init gives the Ariana mercenary a small, female, Unique, melee Berserker profile with no range
 * hit and _cloneAvailable false. It calls base.Init() after every field is set. Clone returns a
 * DeepCopyData-built copy.
 */
using System;

[System.Serializable]
public sealed class ArianaData : BaseCharacterData
{
	// Ariana Fight
	private ArianaData(ArianaData original)	// 3단계 방식
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.Ariana;
		_size = ObjectSizeType.S;
		_characterType = CharacterType.Berserker_Ariana_F;
		_classType = ClassType.Berserker;
		_gradeType = GradeType.Unique;
		_sexType = SexType.Female;
		_attackRangeType = AttackRangeType.Melee;
		_rangeHitType = RangeHitType.None;
		_cloneAvailable = false;
		base.Init();
	}

	public override BaseCharacterData Clone()
	{
		return new ArianaData(this);
	}
}
