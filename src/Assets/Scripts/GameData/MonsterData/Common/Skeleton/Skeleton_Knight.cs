/*
 * Init fills the skeleton knight monster profile: MercenaryId.None, large, Normal-grade melee
 * Knight with SexType.UnKnown, no range hit and _cloneAvailable true. It then calls base.Init().
 * Clone copies the instance through DeepCopyData.
 */
using System;

// Skeleton_Knight
[Serializable]
public sealed class SkeletonKnightData : BaseCharacterData
{
	private SkeletonKnightData(SkeletonKnightData original)	// 3단계 방식
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.None;
		_size = ObjectSizeType.L;
		_characterType = CharacterType.Skeleton_Knight;
		_classType = ClassType.Knight;
		_gradeType = GradeType.Normal;
		_sexType = SexType.UnKnown;
		_attackRangeType = AttackRangeType.Melee;
		_rangeHitType = RangeHitType.None;
		_cloneAvailable = true;
		base.Init();
	}

	public override BaseCharacterData Clone()
	{
		return new SkeletonKnightData(this);
	}
}// class SkeletonKnightData
