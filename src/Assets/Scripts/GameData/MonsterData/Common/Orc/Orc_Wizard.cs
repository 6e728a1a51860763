/*
 * Init fills the orc wizard monster profile: MercenaryId.None, small, Normal-grade male Wizard
 * shooting projectiles at range, _cloneAvailable true. It then calls base.Init(). Clone copies the
 * instance through DeepCopyData.
 */
using System;

// Orc_Wizard
[Serializable]
public sealed class OrcWizardData : BaseCharacterData
{
	private OrcWizardData(OrcWizardData original)	// 3단계 방식
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.None;
		_size = ObjectSizeType.S;
		_characterType = CharacterType.Orc_Wizard;
		_classType = ClassType.Wizard;
		_gradeType = GradeType.Normal;
		_sexType = SexType.Male;
		_attackRangeType = AttackRangeType.Range;
		_rangeHitType = RangeHitType.Projectile;
		_cloneAvailable = true;
		base.Init();
	}

	public override BaseCharacterData Clone()
	{
		return new OrcWizardData(this);
	}
}// class OrcWizardData
