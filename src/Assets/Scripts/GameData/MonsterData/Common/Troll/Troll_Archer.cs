/*
 * Init fills the troll archer monster profile: MercenaryId.None, medium size, Normal-grade male
 * Archer shooting projectiles at range, _cloneAvailable true. It then calls base.Init(). Clone
 * returns a copy built through the private constructor and DeepCopyData.
 */
using System;

// Troll_Archer
[Serializable]
public sealed class TrollArcherData : BaseCharacterData
{
	private TrollArcherData(TrollArcherData original)	// 3단계 방식
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.None;
		_size = ObjectSizeType.M;
		_characterType = CharacterType.Troll_Archer;
		_classType = ClassType.Archer;
		_gradeType = GradeType.Normal;
		_sexType = SexType.Male;
		_attackRangeType = AttackRangeType.Range;
		_rangeHitType = RangeHitType.Projectile;
		_cloneAvailable = true;
		base.Init();
	}

	public override BaseCharacterData Clone()
	{
		return new TrollArcherData(this);
	}
}// class TrollArcherData
