/*
 * Init fills the Emily mercenary profile: small, female, Normal-grade melee Assassin with no range
 * hit and _cloneAvailable false. It then calls base.Init(). Clone copies the instance through
 * DeepCopyData.
 */
using System;

[Serializable]
public sealed class EmilyData : BaseCharacterData
{
	private EmilyData(EmilyData original)	// 3단계 방식
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.Emily;
		_size = ObjectSizeType.S;
		_characterType = CharacterType.Assassin_Emily_F;
		_classType = ClassType.Assassin;
		_gradeType = GradeType.Normal;
		_sexType = SexType.Female;
		_attackRangeType = AttackRangeType.Melee;
		_rangeHitType = RangeHitType.None;
		_cloneAvailable = false;
		base.Init();
	}

	public override BaseCharacterData Clone()
	{
		return new EmilyData(this);
	}
}
