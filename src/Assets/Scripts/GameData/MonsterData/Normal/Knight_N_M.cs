/*
 * Init fills the normal knight monster profile: MercenaryId.None, large, Normal-grade male melee
 * Knight with no range hit and _cloneAvailable true. It then calls base.Init(). Clone returns a
 * copy built through the private constructor and DeepCopyData.
 */
using System;

// Knight_N_M
[Serializable]
public sealed class KnightNormalData : BaseCharacterData
{
	private KnightNormalData(KnightNormalData original)	// 3단계 방식
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.None;
		_size = ObjectSizeType.L;
		_characterType = CharacterType.Knight_N_M;
		_classType = ClassType.Knight;
		_gradeType = GradeType.Normal;
		_sexType = SexType.Male;
		_attackRangeType = AttackRangeType.Melee;
		_rangeHitType = RangeHitType.None;
		_cloneAvailable = true;
		base.Init();
	}

	public override BaseCharacterData Clone()
	{
		return new KnightNormalData(this);
	}
}// class KnightNormalData
