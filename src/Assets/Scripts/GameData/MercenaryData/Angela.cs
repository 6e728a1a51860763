/*
 * Init fills the Angela mercenary profile: small, female, Unique Mage attacking at range with
 * projectiles, _cloneAvailable false. Only then does it call base.Init(). Clone copies the
 * instance through the private constructor.
 */
using System;

[Serializable]
public sealed class AngelaData : BaseCharacterData
{
	private AngelaData(AngelaData original)	// 3단계 방식
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.Angela;
		_size = ObjectSizeType.S;
		_characterType = CharacterType.Mage_Angela_F;
		_classType = ClassType.Mage;
		_gradeType = GradeType.Unique;
		_sexType = SexType.Female;
		_attackRangeType = AttackRangeType.Range;
		_rangeHitType = RangeHitType.Projectile;
		_cloneAvailable = false;
		base.Init();
	}

	public override BaseCharacterData Clone()
	{
		return new AngelaData(this);
	}
}
