/*
 * Init fills the tree golem profile: MercenaryId.None, XXL size, no class, Rare grade, male,
 * melee, with _cloneAvailable true. It then calls base.Init(). Clone returns a copy built through
 * DeepCopyData.
 */
using System;

[Serializable]
public sealed class TreeGolemData : BaseCharacterData
{
	private TreeGolemData(TreeGolemData original)	// 3단계 방식
	{
		DeepCopyData(original);
	}

	public void Init()
	{
		_mercenaryId = MercenaryId.None;
		_size = ObjectSizeType.XXL;
		_characterType = CharacterType.Golem_Tree;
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
		return new TreeGolemData(this);
	}
}
