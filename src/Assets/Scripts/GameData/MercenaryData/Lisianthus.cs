/*
 * Init fills the Lisianthus mercenary profile: small, female, Normal-grade Wizard attacking at
 * range with projectiles, _cloneAvailable false. It calls base.Init() once these fields are set.
 * Clone returns a copy built through DeepCopyData.
 */
using System;

[Serializable]
public sealed class LisianthusData : BaseCharacterData
{
	// Lisianthus Fight
	private LisianthusData(LisianthusData original)	// 3단계 방식
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.Lisianthus;
		_size = ObjectSizeType.S;
		_characterType = CharacterType.Wizard_Lisianthus_F;
		_classType = ClassType.Wizard;
		_gradeType = GradeType.Normal;
		_sexType = SexType.Female;
		_attackRangeType = AttackRangeType.Range;
		_rangeHitType = RangeHitType.Projectile;
		_cloneAvailable = false;
		base.Init();
	}

	public override BaseCharacterData Clone()
	{
		return new LisianthusData(this);
	}
}
