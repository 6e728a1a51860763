/*
 * Init fills the Ariana boss profile: MercenaryId.None, small, female, Unique melee Berserker,
 * _cloneAvailable true and _isBoss true. It then calls base.Init(). Clone copies the instance
 * through the private constructor's DeepCopyData call.
 */
using System;

// Ariana_Fight
[Serializable]
public sealed class ArianaBossData : BaseCharacterData
{
	private ArianaBossData(ArianaBossData original)	// 3단계 방식
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.None;
		_size = ObjectSizeType.S;
		_characterType = CharacterType.Ariana_Boss;
		_classType = ClassType.Berserker;
		_gradeType = GradeType.Unique;
		_sexType = SexType.Female;
		_attackRangeType = AttackRangeType.Melee;
		_rangeHitType = RangeHitType.None;
		_cloneAvailable = true;
		_isBoss = true;
		base.Init();
	}

	public override BaseCharacterData Clone()
	{
		return new ArianaBossData(this);
	}
}// class ArianaBossData
