/*
 * Init fills the normal berserker monster profile: MercenaryId.None, medium size, Normal-grade
 * male melee Berserker, no range hit, _cloneAvailable true. It then calls base.Init(). Clone
 * returns a copy built through the private constructor and DeepCopyData.
 */
using System;

// Berserker_N_M
[Serializable]
public sealed class BerserkNormalData : BaseCharacterData
{
	private BerserkNormalData(BerserkNormalData original)	// 3단계 방식
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.None;
		_size = ObjectSizeType.M;
		_characterType = CharacterType.Berserker_N_M;
		_classType = ClassType.Berserker;
		_gradeType = GradeType.Normal;
		_sexType = SexType.Male;
		_attackRangeType = AttackRangeType.Melee;
		_rangeHitType = RangeHitType.None;
		_cloneAvailable = true;
		base.Init();
	}

	public override BaseCharacterData Clone()
	{
		return new BerserkNormalData(this);
	}
}// class BerserkNormalData
