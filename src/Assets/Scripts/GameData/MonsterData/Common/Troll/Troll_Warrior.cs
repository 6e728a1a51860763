/*
 * Init fills the troll warrior monster profile: MercenaryId.None, large, Rare-grade male melee
 * Berserker with no range hit and _cloneAvailable true. It then calls base.Init(). Clone returns a
 * copy built through the private constructor and DeepCopyData.
 */
using System;

// Troll_Warrior
[Serializable]
public sealed class TrollWarriorData : BaseCharacterData
{
	private TrollWarriorData(TrollWarriorData original)	// 3단계 방식
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.None;
		_size = ObjectSizeType.L;
		_characterType = CharacterType.Troll_Warrior;
		_classType = ClassType.Berserker;
		_gradeType = GradeType.Rare;
		_sexType = SexType.Male;
		_attackRangeType = AttackRangeType.Melee;
		_rangeHitType = RangeHitType.None;
		_cloneAvailable = true;
		base.Init();
	}

	public override BaseCharacterData Clone()
	{
		return new TrollWarriorData(this);
	}
}// class TrollWarriorData
