/*
 * Init fills the orc swordman monster profile: MercenaryId.None, medium size, Normal-grade male
 * melee Swordman with no range hit and _cloneAvailable true. It then calls base.Init(). Clone
 * copies the instance through DeepCopyData.
 */
using System;

// Orc_Swordman
[Serializable]
public sealed class OrcSwordmanData : BaseCharacterData
{
	private OrcSwordmanData(OrcSwordmanData original)	// 3단계 방식
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.None;
		_size = ObjectSizeType.M;
		_characterType = CharacterType.Orc_Swordman;
		_classType = ClassType.Swordman;
		_gradeType = GradeType.Normal;
		_sexType = SexType.Male;
		_attackRangeType = AttackRangeType.Melee;
		_rangeHitType = RangeHitType.None;
		_cloneAvailable = true;
		base.Init();
	}

	public override BaseCharacterData Clone()
	{
		return new OrcSwordmanData(this);
	}
}// class OrcSwordmanData
