/*
 * Init fills the assassin boss profile: MercenaryId.None, small, female, Normal-grade melee
 * Assassin, _cloneAvailable true and _isBoss true. It then calls base.Init(). Clone returns a copy
 * made with DeepCopyData.
 */
using System;

// Assassin_Fight
[Serializable]
public sealed class AssassinBossData : BaseCharacterData
{
	private AssassinBossData(AssassinBossData original)	// 3단계 방식
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.None;
		_size = ObjectSizeType.S;
		_characterType = CharacterType.Assassin_Boss;
		_classType = ClassType.Assassin;
		_gradeType = GradeType.Normal;
		_sexType = SexType.Female;
		_attackRangeType = AttackRangeType.Melee;
		_rangeHitType = RangeHitType.None;
		_cloneAvailable = true;
		_isBoss = true;
		base.Init();
	}

	public override BaseCharacterData Clone()
	{
		return new AssassinBossData(this);
	}
}
