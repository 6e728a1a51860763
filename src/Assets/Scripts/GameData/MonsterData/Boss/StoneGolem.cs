/*
 * Init fills the stone golem boss profile: WolfRider size, Unique, male, ranged with Instance
 * hits, boss and clonable. It then calls base.Init() and pins the golem in place. Clone copies
 * through DeepCopyData.
 */
using System;

[Serializable]
public sealed class StoneGolemData : BaseCharacterData
{
	private StoneGolemData(StoneGolemData original)	// 3단계 방식
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.None;
		_size = ObjectSizeType.WolfRider;
		_characterType = CharacterType.Stone_Golem;
		_classType = ClassType.None;
		_gradeType = GradeType.Unique;
		_sexType = SexType.Male;
		_attackRangeType = AttackRangeType.Range;
		_rangeHitType = RangeHitType.Instance;
		_cloneAvailable = true;
		_isBoss = true;
		base.Init();

		// Assigned after base.Init(), so false is the final value of _movable whatever base.Init()
		// set.
		_movable = false;
	}

	public override BaseCharacterData Clone()
	{
		return new StoneGolemData(this);
	}
}
