/*
 * Init fills the Harry mercenary profile: large, male, Normal-grade melee Knight with no range hit
 * and _cloneAvailable false. It then calls base.Init(). Clone returns a copy built through
 * DeepCopyData.
 */
using System;

[Serializable]
public sealed class HarryData : BaseCharacterData
{
	private HarryData(HarryData original)	// 3단계 방식
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.Harry;
		_size = ObjectSizeType.L;
		_characterType = CharacterType.Knight_Harry_M;
		_classType = ClassType.Knight;
		_gradeType = GradeType.Normal;
		_sexType = SexType.Male;
		_attackRangeType = AttackRangeType.Melee;
		_rangeHitType = RangeHitType.None;
		_cloneAvailable = false;
		base.Init();
	}

	public override BaseCharacterData Clone()
	{
		return new HarryData(this);
	}
}
