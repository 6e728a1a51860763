/*
 * Init fills the skeleton wizard monster profile: MercenaryId.None, medium size, Normal-grade
 * Wizard with SexType.UnKnown, projectiles at range, _cloneAvailable true. It then calls
 * base.Init(). Clone copies the instance through DeepCopyData.
 */
using System;

// Skeleton_Wizard
[Serializable]
public sealed class SkeletonWizardData : BaseCharacterData
{
	private SkeletonWizardData(SkeletonWizardData original)	// 3단계 방식
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.None;
		_size = ObjectSizeType.M;
		_characterType = CharacterType.Skeleton_Wizard;
		_classType = ClassType.Wizard;
		_gradeType = GradeType.Normal;
		_sexType = SexType.UnKnown;
		_attackRangeType = AttackRangeType.Range;
		_rangeHitType = RangeHitType.Projectile;
		_cloneAvailable = true;
		base.Init();
	}

	public override BaseCharacterData Clone()
	{
		return new SkeletonWizardData(this);
	}
}// class SkeletonWizardData
