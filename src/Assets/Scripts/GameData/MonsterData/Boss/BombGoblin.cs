/*
 * Init fills the bomb goblin boss profile: MercenaryId.None, SSS size, no class, Unique, male,
 * melee, with _cloneAvailable and _isBoss both true. It then calls base.Init(). Clone returns a
 * DeepCopyData copy.
 */
using System;

[Serializable]
public sealed class BombGoblinData : BaseCharacterData
{
	private BombGoblinData(BombGoblinData original)
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.None;
		_size = ObjectSizeType.SSS;
		_characterType = CharacterType.Bomb_Goblin;
		_classType = ClassType.None;
		_gradeType = GradeType.Unique;
		_sexType = SexType.Male;
		_attackRangeType = AttackRangeType.Melee;
		_rangeHitType = RangeHitType.None;
		_cloneAvailable = true;
		_isBoss = true;
		base.Init();
	}

	public override BaseCharacterData Clone()
	{
		return new BombGoblinData(this);
	}
}
