/*
 * Init fills the orc hero boss profile: MercenaryId.None, WolfRider size, no class, Unique, male,
 * melee, with _cloneAvailable and _isBoss true. It then calls base.Init(). Clone returns a
 * DeepCopyData copy.
 */
using System;

[Serializable]
public sealed class OrcHeroData : BaseCharacterData
{
	private OrcHeroData(OrcHeroData original)	// 3단계 방식
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.None;
		_size = ObjectSizeType.WolfRider;
		_characterType = CharacterType.Orc_Hero;
		_classType = ClassType.None;
		_gradeType = GradeType.Unique;
		_sexType = SexType.Male;
		_attackRangeType = AttackRangeType.Melee;
		_rangeHitType = RangeHitType.None;
		_cloneAvailable = true;
		_isBoss = true;
		base.Init();
	}

	public override BaseCharacterData Clone()
	{
		return new OrcHeroData(this);
	}
}
