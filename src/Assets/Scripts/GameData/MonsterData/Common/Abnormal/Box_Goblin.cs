/*
 * Init fills the box goblin profile: SSS size, Rare, male, with no attack range and no range hit,
 * _cloneAvailable true. It then calls base.Init() and disables attacking. Clone copies through
 * DeepCopyData.
 */
using System;

[Serializable]
public sealed class BoxGoblinData : BaseCharacterData
{
	private BoxGoblinData(BoxGoblinData original)	// 3단계 방식
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.None;
		_size = ObjectSizeType.SSS;
		_characterType = CharacterType.Box_Goblin;
		_classType = ClassType.None;
		_gradeType = GradeType.Rare;
		_sexType = SexType.Male;
		_attackRangeType = AttackRangeType.None;
		_rangeHitType = RangeHitType.None;
		_cloneAvailable = true;
		base.Init();

		// Set after base.Init() so this false is not replaced by anything base.Init() assigns.
		_attackable = false;
	}

	public override BaseCharacterData Clone()
	{
		return new BoxGoblinData(this);
	}
}
