/*
 * Init fills the Axmed mercenary profile: small, female, Unique melee Assassin with no range hit
 * and _cloneAvailable false. It then calls base.Init(). Clone returns a copy made by DeepCopyData.
 */
using System;

[Serializable]
public sealed class AxmedData : BaseCharacterData
{
	private AxmedData(AxmedData original)	// 3단계 방식
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.Axmed;
		_size = ObjectSizeType.S;
		_characterType = CharacterType.Assassin_Axmed_F;
		_classType = ClassType.Assassin;
		_gradeType = GradeType.Unique;
		_sexType = SexType.Female;
		_attackRangeType = AttackRangeType.Melee;
		_rangeHitType = RangeHitType.None;
		_cloneAvailable = false;
		base.Init();
	}

	public override BaseCharacterData Clone()
	{
		return new AxmedData(this);
	}
}
