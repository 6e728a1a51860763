/*
 * Skeleton knight AI with a forced-target skill. CheckSkillAvailable offers that skill to AddSkill
 * once a second. RunAction looks at the head of the skill queue: for the forced-target skill it
 * picks a target itself, any other skill goes to RunSkill, and with no usable skill it falls back
 * to RunAttacking.
 */
using UnityEngine;
using System.Collections;
public class SkeletonKnightAIController : BaseMonsterAIController
{
	[SerializeField] private int _defaultAttackChance;
	[SerializeField] private int _forcedTargetChance;

	public override void ReleaseSelf()
	{
		base.ReleaseSelf();
	}

	public override void RunAction()
	{
		// Nothing runs until the controller is activated and started, or while the character
		// cannot act or is in its attack animation.
		if (_isActivated && _started && !_selfController.cannotAction && !_selfController.attackModule.isAttackingAnimation)
		{
			if (_availableSkill && null != _skillIndexQueue && 0 < _skillIndexQueue.Count)
			{
				if (!_selfController.skillModule.isReserved)
				{
					// Only the head of the queue is handled on each call.
					var skillIndex = _skillIndexQueue[0];
					var skillData = _skillControllers[skillIndex].skillData;
					switch (skillData.skillId)
					{
						case SkillId.SkeletonKnightForedTarget:
							var target = SelectTarget(true);
							if (null == target)
							{
								// 스킬 실행 실패
								lock (_skillIndexQueue)
								{
									// Removing the index drops the skill rather than retrying it
									// on the next call.
									_skillIndexQueue.Remove(skillIndex);
								}
								return;
							}
							_selfController.OnAttack(target);
							_selfController.OnSkill(target, skillIndex, this);
							// This branch does not call RunSkill; it calls OnAttack and OnSkill
							// directly and starts the skill's cool-time coroutine with
							// skillData.coolTime itself.
							StartCoroutine(RunSkillCoolTime(skillIndex, _skillControllers[skillIndex].skillData.coolTime));
							break;
						default:
							RunSkill(skillIndex);
							break;
					}
				}
			}
			else if (_availableAttaking && _selfController.characterData.attackable)
			{
				RunAttacking();
			}
		}
	}

	protected override IEnumerator CheckSkillAvailable()
	{
		while (true)
		{
			var randomValue = Random.Range(0, 100);
			// The skill pass runs only when the roll is above _defaultAttackChance; a higher value
			// means fewer skill attempts.
			if (_defaultAttackChance < randomValue && _started)
			{
				for (int i = 0; i < _skillControllers.Count; i++)
				{
					var skillController = _skillControllers[i];
					switch (skillController.skillData.skillId)
					{
						case SkillId.SkeletonKnightForedTarget:
							AddSkill(i, _forcedTargetChance);
							break;
					}
				}
			} 
			yield return new WaitForSeconds(1.0f);
		}
	}
}
