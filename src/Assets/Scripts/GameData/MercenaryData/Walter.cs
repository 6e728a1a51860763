/*
 * Init fills the Walter mercenary profile: large, male, Unique melee Knight with no range hit and
 * _cloneAvailable false. It then calls base.Init(). Clone returns a copy built through
 * DeepCopyData.
 */
using System;

[Serializable]
public sealed class WalterData : BaseCharacterData
{
	private WalterData(WalterData original)	// 3단계 방식
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.Walter;
		_size = ObjectSizeType.L;
		_characterType = CharacterType.Knight_Walter_M;
		_classType = ClassType.Knight;
		_gradeType = GradeType.Unique;
		_sexType = SexType.Male;
		_attackRangeType = AttackRangeType.Melee;
		_rangeHitType = RangeHitType.None;
		_cloneAvailable = false;
		base.Init();
	}

	public override BaseCharacterData Clone()
	{
		return new WalterData(this);
	}
}
