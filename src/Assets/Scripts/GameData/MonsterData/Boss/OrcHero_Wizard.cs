/*
 * Init fills the orc hero wizard boss profile: MercenaryId.None, small, no class, Unique, male,
 * ranged with projectiles, _cloneAvailable and _isBoss true. It then calls base.Init(). Clone
 * copies the instance through DeepCopyData.
 */
using System;

[Serializable]
public sealed class OrcHeroWizardData : BaseCharacterData
{
	private OrcHeroWizardData(OrcHeroWizardData original)	// 3단계 방식
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.None;
		_size = ObjectSizeType.S;
		_characterType = CharacterType.Orc_Hero_Wizard;
		_classType = ClassType.None;
		_gradeType = GradeType.Unique;
		_sexType = SexType.Male;
		_attackRangeType = AttackRangeType.Range;
		_rangeHitType = RangeHitType.Projectile;
		_cloneAvailable = true;
		_isBoss = true;
		base.Init();
	}

	public override BaseCharacterData Clone()
	{
		return new OrcHeroWizardData(this);
	}
}
