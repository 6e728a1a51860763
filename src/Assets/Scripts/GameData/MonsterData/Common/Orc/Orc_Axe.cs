/*
 * Init fills the orc axe monster profile: MercenaryId.None, medium size, Normal-grade male melee
 * Berserker with no range hit, _cloneAvailable true. It then calls base.Init(). Clone copies the
 * instance through DeepCopyData.
 */
using System;

// Orc_Axe
[Serializable]
public sealed class OrcAxeData : BaseCharacterData
{
	private OrcAxeData(OrcAxeData original)	// 3단계 방식
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.None;
		_size = ObjectSizeType.M;
		_characterType = CharacterType.Orc_Axe;
		_classType = ClassType.Berserker;
		_gradeType = GradeType.Normal;
		_sexType = SexType.Male;
		_attackRangeType = AttackRangeType.Melee;
		_rangeHitType = RangeHitType.None;
		_cloneAvailable = true;
		base.Init();
	}

	public override BaseCharacterData Clone()
	{
		return new OrcAxeData(this);
	}
}// class OrcAxeData
