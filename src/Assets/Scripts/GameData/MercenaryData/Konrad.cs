/*
 * Init fills the Konrad mercenary profile: medium size, male, Unique melee Swordman with no range
 * hit and _cloneAvailable false. Only then does it call base.Init(). Clone copies the instance
 * through DeepCopyData.
 */
using System;

[Serializable]
public sealed class KonradData : BaseCharacterData
{
	private KonradData(KonradData original)	// 3단계 방식
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.Konrad;
		_size = ObjectSizeType.M;
		_characterType = CharacterType.Swordman_Konrad_M;
		_classType = ClassType.Swordman;
		_gradeType = GradeType.Unique;
		_sexType = SexType.Male;
		_attackRangeType = AttackRangeType.Melee;
		_rangeHitType = RangeHitType.None;
		_cloneAvailable = false;
		base.Init();
	}

	public override BaseCharacterData Clone()
	{
		return new KonradData(this);
	}
}
