/*
 * Init fills the skeleton archer monster profile: MercenaryId.None, medium size, Normal-grade
 * Archer with SexType.UnKnown, shooting projectiles at range, _cloneAvailable true. It then calls
 * base.Init(). Clone copies the instance through DeepCopyData.
 */
using System;

// Skeleton_Archer
[Serializable]
public sealed class SkeletonArcherData : BaseCharacterData
{
	private SkeletonArcherData(SkeletonArcherData original)	// 3단계 방식
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.None;
		_size = ObjectSizeType.M;
		_characterType = CharacterType.Skeleton_Archer;
		_classType = ClassType.Archer;
		_gradeType = GradeType.Normal;
		_sexType = SexType.UnKnown;
		_attackRangeType = AttackRangeType.Range;
		_rangeHitType = RangeHitType.Projectile;
		_cloneAvailable = true;
		base.Init();
	}

	public override BaseCharacterData Clone()
	{
		return new SkeletonArcherData(this);
	}
}// class SkeletonArcherData
