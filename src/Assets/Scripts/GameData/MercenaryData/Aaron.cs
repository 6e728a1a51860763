/*
 * Init fills the Aaron mercenary profile: medium size, male, Normal grade, melee Swordman, no
 * range hit, _cloneAvailable false. It then calls base.Init(). Clone returns a copy built through
 * DeepCopyData.
 */
using System;

[Serializable]
public sealed class AaronData : BaseCharacterData
{
	private AaronData(AaronData original)	// 3단계 방식
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.Aaron;
		_size = ObjectSizeType.M;
		_characterType = CharacterType.Swordman_Aaron_M;
		_classType = ClassType.Swordman;
		_gradeType = GradeType.Normal;
		_sexType = SexType.Male;
		_attackRangeType = AttackRangeType.Melee;
		_rangeHitType = RangeHitType.None;
		_cloneAvailable = false;
		base.Init();
	}

	public override BaseCharacterData Clone()
	{
		return new AaronData(this);
	}
}
