/*
 * Init fills the skeleton swordman monster profile: MercenaryId.None, large, Normal-grade melee
 * Swordman with SexType.UnKnown, no range hit and _cloneAvailable true. It then calls base.Init().
 * Clone returns a copy built through the private constructor and DeepCopyData.
 */
using System;

// Skeleton_Swordman
[Serializable]
public sealed class SkeletonSwordmanData : BaseCharacterData
{
	private SkeletonSwordmanData(SkeletonSwordmanData original)	// 3단계 방식
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.None;
		_size = ObjectSizeType.L;
		_characterType = CharacterType.Skeleton_Swordman;
		_classType = ClassType.Swordman;
		_gradeType = GradeType.Normal;
		_sexType = SexType.UnKnown;
		_attackRangeType = AttackRangeType.Melee;
		_rangeHitType = RangeHitType.None;
		_cloneAvailable = true;
		base.Init();
	}

	public override BaseCharacterData Clone()
	{
		return new SkeletonSwordmanData(this);
	}
}// class SkeletonSwordmanData
