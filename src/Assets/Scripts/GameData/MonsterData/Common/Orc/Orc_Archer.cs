/*
 * Init fills the orc archer monster profile: MercenaryId.None, small, Normal-grade male Archer
 * shooting projectiles at range, _cloneAvailable true. It then calls base.Init(). Clone copies the
 * instance through DeepCopyData.
 */
using System;

// Orc_Archer
[Serializable]
public sealed class OrcArcherData : BaseCharacterData
{
	private OrcArcherData(OrcArcherData original)	// 3단계 방식
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.None;
		_size = ObjectSizeType.S;
		_characterType = CharacterType.Orc_Archer;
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
		return new OrcArcherData(this);
	}
}// class OrcArcherData
