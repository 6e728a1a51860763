/*
 * Init fills the skeleton mage monster profile: MercenaryId.None, medium size, Normal-grade Mage
 * with SexType.UnKnown, projectiles at range, _cloneAvailable true. It then calls base.Init().
 * Clone copies the instance through DeepCopyData.
 */
using System;

// Skeleton_Mage
[Serializable]
public sealed class SkeletonMageData : BaseCharacterData
{
	private SkeletonMageData(SkeletonMageData original)	// 3단계 방식
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.None;
		_size = ObjectSizeType.M;
		_characterType = CharacterType.Skeleton_Mage;
		_classType = ClassType.Mage;
		_gradeType = GradeType.Normal;
		_sexType = SexType.UnKnown;
		_attackRangeType = AttackRangeType.Range;
		_rangeHitType = RangeHitType.Projectile;
		_cloneAvailable = true;
		base.Init();
	}

	public override BaseCharacterData Clone()
	{
		return new SkeletonMageData(this);
	}
}// class SkeletonMageData
