/*
 * Init fills the Inanna boss profile: MercenaryId.None, XL size, no class, Unique, female, ranged
 * with Instance hits, _cloneAvailable and _isBoss true. It then calls base.Init(). Clone returns a
 * DeepCopyData copy.
 */
using System;

[Serializable]
public sealed class InannaData : BaseCharacterData
{
	private InannaData(InannaData original)	// 3단계 방식
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.None;
		_size = ObjectSizeType.XL;
		_characterType = CharacterType.Inanna;
		_classType = ClassType.None;
		_gradeType = GradeType.Unique;
		_sexType = SexType.Female;
		_attackRangeType = AttackRangeType.Range;
		_rangeHitType = RangeHitType.Instance;
		_cloneAvailable = true;
		_isBoss = true;
		base.Init();
	}

	public override BaseCharacterData Clone()
	{
		return new InannaData(this);
	}
}
