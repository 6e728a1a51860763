/*
 * Init fills the Landora mercenary profile: small, female, Normal-grade Mage firing projectiles at
 * range, _cloneAvailable false. It then calls base.Init(). Clone returns a copy built through
 * DeepCopyData.
 */
using System;

[Serializable]
public sealed class LandoraData : BaseCharacterData
{
	private LandoraData(LandoraData original)
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.Landora;
		_size = ObjectSizeType.S;
		_characterType = CharacterType.Mage_Landora_F;
		_classType = ClassType.Mage;
		_gradeType = GradeType.Normal;
		_sexType = SexType.Female;
		_attackRangeType = AttackRangeType.Range;
		_rangeHitType = RangeHitType.Projectile;
		_cloneAvailable = false;
		base.Init();
	}

	public override BaseCharacterData Clone()
	{
		return new LandoraData(this);
	}
}
