/*
 * Init fills the normal wizard monster profile: MercenaryId.None, small, Normal-grade female
 * Wizard shooting projectiles at range, _cloneAvailable true. It then calls base.Init(). Clone
 * returns a copy built through the private constructor and DeepCopyData.
 */
using System;

// Wizard_N_F
[Serializable]
public sealed class WizardNormalData : BaseCharacterData
{
	private WizardNormalData(WizardNormalData original)	// 3단계 방식
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.None;
		_size = ObjectSizeType.S;
		_characterType = CharacterType.Wizard_N_F;
		_classType = ClassType.Wizard;
		_gradeType = GradeType.Normal;
		_sexType = SexType.Female;
		_attackRangeType = AttackRangeType.Range;
		_rangeHitType = RangeHitType.Projectile;
		_cloneAvailable = true;
		base.Init();
	}

	public override BaseCharacterData Clone()
	{
		return new WizardNormalData(this);
	}
}// class WizardNormalData
