/*
 * Init fills the normal assassin monster profile: MercenaryId.None, small, Normal-grade female
 * melee Assassin with no range hit and _cloneAvailable true. It then calls base.Init(). Clone
 * returns a copy built through the private constructor and DeepCopyData.
 */
using System;

// Assassin_N_F
[Serializable]
public sealed class AssassinNormalData : BaseCharacterData
{
	private AssassinNormalData(AssassinNormalData original)	// 3단계 방식
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.None;
		_size = ObjectSizeType.S;
		_characterType = CharacterType.Assassin_N_F;
		_classType = ClassType.Assassin;
		_gradeType = GradeType.Normal;
		_sexType = SexType.Female;
		_attackRangeType = AttackRangeType.Melee;
		_rangeHitType = RangeHitType.None;
		_cloneAvailable = true;
		base.Init();
	}

	public override BaseCharacterData Clone()
	{
		return new AssassinNormalData(this);
	}
}// class AssassinNormalData
