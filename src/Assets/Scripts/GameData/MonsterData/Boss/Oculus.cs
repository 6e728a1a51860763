/*
 * Init fills the Oculus boss profile: MercenaryId.None, XL size, no class, Unique, male, ranged
 * with projectiles, _cloneAvailable and _isBoss true. It then calls base.Init(). Clone returns a
 * DeepCopyData copy.
 */
using System;

[Serializable]
public sealed class OculusData : BaseCharacterData
{
	private OculusData(OculusData original)	// 3단계 방식
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.None;
		_size = ObjectSizeType.XL;
		_characterType = CharacterType.Oculus;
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
		return new OculusData(this);
	}
}
