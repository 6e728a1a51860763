/*
 * Init fills the Hilda mercenary profile: small, female, Unique Archer shooting projectiles at
 * range, _cloneAvailable false. It then calls base.Init(). Clone returns a copy built by the
 * private constructor.
 */
using System;

[Serializable]
public sealed class HildaData : BaseCharacterData
{
	private HildaData(HildaData original)	// 3단계 방식
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.Hilda;
		_size = ObjectSizeType.S;
		_characterType = CharacterType.Archer_Hilda_F;
		_classType = ClassType.Archer;
		_gradeType = GradeType.Unique;
		_sexType = SexType.Female;
		_attackRangeType = AttackRangeType.Range;
		_rangeHitType = RangeHitType.Projectile;
		_cloneAvailable = false;
		base.Init();
	}

	public override BaseCharacterData Clone()
	{
		return new HildaData(this);
	}
}
