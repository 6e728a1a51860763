/*
 * Init fills the Olga mercenary profile: small, female, Normal-grade Archer shooting projectiles
 * at range, _cloneAvailable false. It then calls base.Init(). Clone returns a copy built by the
 * private constructor.
 */
using System;

[Serializable]
public sealed class OlgaData : BaseCharacterData
{
	private OlgaData(OlgaData original)	// 3단계 방식
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.Olga;
		_size = ObjectSizeType.S;
		_characterType = CharacterType.Archer_Olga_F;
		_classType = ClassType.Archer;
		_gradeType = GradeType.Normal;
		_sexType = SexType.Female;
		_attackRangeType = AttackRangeType.Range;
		_rangeHitType = RangeHitType.Projectile;
		_cloneAvailable = false;
		base.Init();
	}

	public override BaseCharacterData Clone()
	{
		return new OlgaData(this);
	}
}
