/*
 * Skeleton archer AI whose CheckSkillAvailable coroutine, once a second, may pass its poison-arrow
 * skill to AddSkill with _poisonArrowChance; everything else comes from the base controller.
 */
using UnityEngine;
using System.Collections;
public class SkeletonArcherAIController : BaseMonsterAIController
{
	[SerializeField] private int _defaultAttackChance;
	[SerializeField] private int _poisonArrowChance;

	public override void ReleaseSelf()
	{
		base.ReleaseSelf();
	}

	protected override IEnumerator CheckSkillAvailable()
	{
		while (true)
		{
			var randomValue = Random.Range(0, 100);
			// Range(0, 100) returns 0 to 99, so with _defaultAttackChance 70 the skill pass runs
			// on 71 to 99, about 29% of ticks, and never before _started.
			if (randomValue > _defaultAttackChance && _started)
			{for (int i = 0; i < _skillControllers.Count; i++)
				{
					var skillController = _skillControllers[i];
					switch (skillController.skillData.skillId)
					{
						case SkillId.SkeletonArcherPoisonArrow:
							AddSkill(i, _poisonArrowChance);
							break;
					}
				}
			} 
			yield return new WaitForSeconds(1.0f);
		}
	}
}
