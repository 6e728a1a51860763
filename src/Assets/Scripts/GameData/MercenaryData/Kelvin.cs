/*
 * Init fills the Kelvin mercenary profile: medium size, male, Normal-grade melee Berserker with no
 * range hit and _cloneAvailable false. It then calls base.Init(). Clone copies the instance
 * through DeepCopyData.
 */
using System;

[Serializable]
public sealed class KelvinData : BaseCharacterData
{
	private KelvinData(KelvinData original)	// 3단계 방식
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.Kelvin;
		_size = ObjectSizeType.M;
		_characterType = CharacterType.Berserker_Kelvin_M;
		_classType = ClassType.Berserker;
		_gradeType = GradeType.Normal;
		_sexType = SexType.Male;
		_attackRangeType = AttackRangeType.Melee;
		_rangeHitType = RangeHitType.None;
		_cloneAvailable = false;
		base.Init();
	}

	public override BaseCharacterData Clone()
	{
		return new KelvinData(this);
	}
}
