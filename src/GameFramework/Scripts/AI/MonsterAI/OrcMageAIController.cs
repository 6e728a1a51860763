/*
 * Each frame, an orc mage monster either casts a queued skill or makes a basic attack, building on
 * the base monster AI. RunAction reads the shared skill index queue, which the CheckSkillAvailable
 * coroutine may add the healing skill to once per second. A heal goes to the available friendly
 * character with the lowest health ratio, and the queued entry is dropped when no friend
 * qualifies. Other skills go to the base RunSkill, and with nothing queued the mage attacks if
 * allowed.
 */
using UnityEngine;
using System.Collections;
public class OrcMageAIController : BaseMonsterAIController
{
	[SerializeField] private int _defaultAttackChance;
	[SerializeField] private int _healingChance;

	public override void ReleaseSelf()
	{
		base.ReleaseSelf();
	}

	public override void RunAction()
	{
		// Nothing happens while the AI is inactive or not started, while the controller blocks
		// actions, or during an attack animation.
		if (_isActivated && _started && !_selfController.cannotAction && !_selfController.attackModule.isAttackingAnimation)
		{
			if (_availableSkill && null != _skillIndexQueue && 0 < _skillIndexQueue.Count)
			{
				if (!_selfController.skillModule.isReserved)
				{
					var skillIndex = _skillIndexQueue[0];
					var skillData = _skillControllers[skillIndex].skillData;
					switch (skillData.skillId)
					{
						case SkillId.OrcMageHealing:	// 힐
							Transform target = null;
							// Starting at 200 means the first available friend always replaces it,
							// since a health ratio normally lies between 0 and 1.
							var selectValue = 200.0f;
							CharacterBehaviorController selectedTarget = null;
							var friends = _selfController.stageManager.GetFriendlyCharacterList(_selfController.belongForceType);
							foreach (var friend in friends)
							{
								if (true == friend.IsAvailableTarget())
								{
									var judgeValue = (float)friend.statusData.currentHp / (float)friend.statusData.totalMaxHp;
									if (selectValue > judgeValue)
									{
										selectValue = judgeValue;
										selectedTarget = friend;
										target = selectedTarget.transform;
									}
									else if (selectValue == judgeValue)
									{
										// On equal ratios the friend with fewer hit points wins:
										// at 500/1000 and 100/200, both 0.5, the 100 HP friend is
										// chosen.
										var firstValue = selectedTarget.statusData.currentHp;
										var secondValue = friend.statusData.currentHp;
										if (firstValue > secondValue)
										{
											selectedTarget = friend;
											target = selectedTarget.transform;
										}
									}
								}
							}
							if (null == target)
							{
								// 스킬 실행 실패
								lock (_skillIndexQueue)
								{
									// Dropping the failed index puts the next queued skill at the
									// front for a later call.
									_skillIndexQueue.Remove(skillIndex);
								}
								return;
							}
							_selfController.OnSkill(target, skillIndex, this);
							_resetTarget = true;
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
			// With _defaultAttackChance at 70, only rolls 71 to 99 pass, because the integer
			// Random.Range excludes 100, so the heal is offered on 29 of 100 ticks.
			if (randomValue > _defaultAttackChance && _started)
			{
				for (int i = 0; i < _skillControllers.Count; i++)
				{
					var skillController = _skillControllers[i];
					switch (skillController.skillData.skillId)
					{
						case SkillId.OrcMageHealing:
							AddSkill(i, _healingChance);
							break;
					}
				}
			} 
			yield return new WaitForSeconds(1.0f);
		}
	}
}
