/*
 * Init fills the Azra mercenary profile: small, female, Unique Wizard firing projectiles at range,
 * _cloneAvailable false. It then calls base.Init(). Clone returns a copy built by the private
 * constructor.
 */
using System;

[Serializable]
public sealed class AzraData : BaseCharacterData
{
	private AzraData(AzraData original)	// 3단계 방식
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.Azra;
		_size = ObjectSizeType.S;
		_characterType = CharacterType.Wizard_Azra_F;
		_classType = ClassType.Wizard;
		_gradeType = GradeType.Unique;
		_sexType = SexType.Female;
		_attackRangeType = AttackRangeType.Range;
		_rangeHitType = RangeHitType.Projectile;
		_cloneAvailable = false;
		base.Init();
	}

	public override BaseCharacterData Clone()
	{
		return new AzraData(this);
	}
}
