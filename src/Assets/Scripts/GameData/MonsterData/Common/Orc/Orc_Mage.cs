/*
 * Init fills the orc mage profile: small, Normal-grade male Mage, ranged with Instance hits,
 * _cloneAvailable true. It then calls base.Init() and turns attacking off. Clone copies the
 * instance through DeepCopyData.
 */
using System;

// Orc_Mage
[Serializable]
public sealed class OrcMageData : BaseCharacterData
{
	private OrcMageData(OrcMageData original)	// 3단계 방식
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.None;
		_size = ObjectSizeType.S;
		_characterType = CharacterType.Orc_Mage;
		_classType = ClassType.Mage;
		_gradeType = GradeType.Normal;
		_sexType = SexType.Male;
		_attackRangeType = AttackRangeType.Range;
		_rangeHitType = RangeHitType.Instance;
		_cloneAvailable = true;
		base.Init();

		// Placed after base.Init(), so _attackable ends false regardless of what base.Init() sets.
		_attackable = false;
	}

	public override BaseCharacterData Clone()
	{
		return new OrcMageData(this);
	}
}// class OrcMageData
