/*
 * Troll hero AI that, each second after a roll against _defaultAttackChance, weighs four skills.
 * Pull and spin attacks are rolled and range-checked here and inserted at the front of the skill
 * queue. Call and buff go through AddSkill only while HP is below a percentage of max HP. A pull
 * may also pass TrollHeroThreeAttack to InsertChainSkill.
 */
using UnityEngine;
using System.Collections;
public class TrollHeroAIController : BaseMonsterAIController
{
	[SerializeField] private int _defaultAttackChance;
	[SerializeField] private int _threeAttackChance;
	[SerializeField] private int _pullAttackChance;
	[SerializeField] private int _spinAttackChance;
	[SerializeField] private int _callChance;
	[SerializeField] private float _hpRatioToRunCall;
	[SerializeField] private int _buffChance;
	[SerializeField] private float _hpRatioToRunBuff;
	
	public override void ReleaseSelf()
	{
		base.ReleaseSelf();
	}

	protected override IEnumerator CheckSkillAvailable()
	{
		while (true)
		{
			var randomValue = Random.Range(0, 100);
			if (_defaultAttackChance < randomValue && _started)
			{
				for (int i = 0; i < _skillControllers.Count; i++)
				{
					var skillController = _skillControllers[i];
					switch (skillController.skillData.skillId)
					{
						case SkillId.TrollHeroPullAttack:
							// Skipped when the index is already queued or _skillAvailable[i] is
							// false, so this path never queues the same skill twice.
							if (!_skillIndexQueue.Contains(i) && _skillAvailable[i])
							{
								randomValue = Random.Range(0, 100);
								// A second, independent roll: with _pullAttackChance 40, values 0
								// to 39 pass.
								if (randomValue < _pullAttackChance)
								{
									var rangeX = _skillControllers[i].skillData.effectiveRangeX;
									var rangeY = _skillControllers[i].skillData.effectiveRangeY;
									var isAvailable = CheckEnemyInLine(rangeX, rangeY, 1);
									if (isAvailable)
									{
										lock (_skillIndexQueue)
										{
											// Index 0 puts the pull ahead of anything already
											// queued. The lock covers both the insert and the
											// chained follow-up.
											_skillIndexQueue.Insert(0, i);
											randomValue = Random.Range(0, 100);
											if (randomValue < _threeAttackChance)
											{
												InsertChainSkill(SkillId.TrollHeroThreeAttack, 1);
											}
										}
									}
								}
							}
							break;
						case SkillId.TrollHeroSpinAttack:
							if (!_skillIndexQueue.Contains(i) && _skillAvailable[i])
							{
								randomValue = Random.Range(0, 100);
								if (randomValue < _spinAttackChance)
								{
									var rangeX = _skillControllers[i].skillData.effectiveRangeX;
									var rangeY = _skillControllers[i].skillData.effectiveRangeY;
									// Spin uses CheckCloseRangeEnemy where pull uses
									// CheckEnemyInLine, both with the skill's own effective
									// ranges.
									var isAvailable = CheckCloseRangeEnemy(rangeX, rangeY, 1);
									if (isAvailable)
									{
										lock (_skillIndexQueue)
										{
											_skillIndexQueue.Insert(0, i);
										}
									}
								}
							}
							break;
						case SkillId.TrollHeroCall:
							// _hpRatioToRunCall is a percentage. With totalMaxHp 1000 and a ratio
							// of 50, the product is roughly 500 before the cast truncates it, so
							// AddSkill is offered only while currentHp is below that.
							var hpConditionValue = (int)(_statusData.totalMaxHp * (_hpRatioToRunCall * 0.01f));
							if (_statusData.currentHp < hpConditionValue)
							{
								AddSkill(i, _callChance);
							}
							break;
						case SkillId.TrollHeroBuff:
							// Same percentage test with its own ratio; it reuses the
							// hpConditionValue variable declared in the call case.
							hpConditionValue = (int)(_statusData.totalMaxHp * (_hpRatioToRunBuff * 0.01f));
							if (_statusData.currentHp < hpConditionValue)
							{
								AddSkill(i, _buffChance);
							}
							break;
					}
				}
			}
			yield return new WaitForSeconds(1.0f);
		}
	}
}
