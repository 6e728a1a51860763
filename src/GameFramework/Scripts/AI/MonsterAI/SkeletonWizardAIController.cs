/*
 * Skeleton wizard AI that, some time after Activate, keeps forcing its summon skill into the queue
 * until the summon has run _totalSummonCount times, and otherwise may offer a teleport skill.
 * WaitForStartingSummon sets _isStartedSummon. CheckSkillAvailable reads that flag and
 * _currentSummonCount. RunAction raises the count, and Reset clears both.
 */
using UnityEngine;
using System.Collections;
public class SkeletonWizardAIController : BaseMonsterAIController
{
	[SerializeField] private int _defaultAttackChance;
	[SerializeField] private int _teleportChance;
	[SerializeField] private float _secondToStartSummon;
	[SerializeField] private int _totalSummonCount;

	private bool _isStartedSummon;
	private int _currentSummonCount;
	
	public override void ReleaseSelf()
	{
		base.ReleaseSelf();	
	}

	public override void Reset()
	{
		base.Reset();
		// StopCoroutine with a string stops coroutines started with the same string, which matches
		// how Activate starts this one.
		StopCoroutine("WaitForStartingSummon");
		_isStartedSummon = false;
		_currentSummonCount = 0;
	}

	public override void Activate()
	{
		base.Activate();
		// 소환 카운트 다운
		StartCoroutine("WaitForStartingSummon");
	}

	private IEnumerator WaitForStartingSummon()
	{
		// _secondToStartSummon seconds after Activate, summons become allowed; until then the
		// summon is never queued by this controller.
		yield return new WaitForSeconds(_secondToStartSummon);
		_isStartedSummon = true;
	}

	public override void RunAction()
	{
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
						case SkillId.SkeletonWizardSummon:	// 소환
							RunSkill(skillIndex);
							// The count rises only when the summon is actually run here, not when
							// it is queued.
							_currentSummonCount++;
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
		// Finds the index of the first summon skill once, before the loop.
		var summonControllerIndex = 0;
		for (var i = 0; i < _skillControllers.Count; i++)
		{
			var skillController = _skillControllers[i];
			if (skillController.skillData.skillId == SkillId.SkeletonWizardSummon)
			{
				summonControllerIndex = i;
				break;
			}
		}
		while (true)
		{
			if (_isStartedSummon && _currentSummonCount < _totalSummonCount)
			{
				// Offered with chance 100 on every tick. For example, with _totalSummonCount 2 it
				// keeps being offered until RunAction has run it twice.
				AddSkill(summonControllerIndex, 100);
			}
			var randomValue = Random.Range(0, 100);
			if (_defaultAttackChance < randomValue && _started)
			{
				for (int i = 0; i < _skillControllers.Count; i++)
				{
					var skillController = _skillControllers[i];
					switch (skillController.skillData.skillId)
					{
						case SkillId.SkeletonWizardTeleport:
							AddSkill(i, _teleportChance);
							break;
					}
				}
			} 
			yield return new WaitForSeconds(1.0f);
		}
	}
}
