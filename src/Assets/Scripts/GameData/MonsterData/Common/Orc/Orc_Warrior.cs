/*
 * Init fills the orc warrior monster profile: MercenaryId.None, XL size, no class, Rare grade,
 * male, melee, with _cloneAvailable true. It then calls base.Init(). Clone copies the instance
 * through DeepCopyData.
 */
using System;

// Orc_Warrior
[Serializable]
public sealed class OrcWarriorData : BaseCharacterData
{
	private OrcWarriorData(OrcWarriorData original)	// 3단계 방식
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.None;
		_size = ObjectSizeType.XL;
		_characterType = CharacterType.Orc_Warrior;
		_classType = ClassType.None;
		_gradeType = GradeType.Rare;
		_sexType = SexType.Male;
		_attackRangeType = AttackRangeType.Melee;
		_rangeHitType = RangeHitType.None;
		_cloneAvailable = true;
		base.Init();
	}

	public override BaseCharacterData Clone()
	{
		return new OrcWarriorData(this);
	}
}// class OrcWarriorData
