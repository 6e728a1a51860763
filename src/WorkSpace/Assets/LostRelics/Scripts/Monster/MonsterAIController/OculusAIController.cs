/*
 * Chooses skills for this monster once per second, with each skill given its own chance. A first
 * roll above _defaultAttackChance, with _started set, opens a pass, and skills whose acquiredLevel
 * exceeds the monster's level are skipped. Pulling, Round Explosion 2 and Line Explosion are
 * checked in full here: the index must not already be queued, the skill must be available, a
 * second roll must fall under the skill's chance, and for the explosions a range check must return
 * true. Magic Ball and Meteor go straight to AddSkill, and Call and Buff go to AddSkill only below
 * their HP thresholds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OculusAIController : BaseMonsterAIController
{
    [SerializeField]
    private int     _defaultAttackChance = 0;

    [SerializeField]
    private int     _pullingChance = 0;

    [SerializeField]
    private int     _roundExplosion2Chance = 0;

    [SerializeField]
    private int     _lineExplosionChance = 0;

    [SerializeField]
    private int     _magicBallChance = 0;

    [SerializeField]
    private int     _meteorChance = 0;

    [SerializeField]
    private int     _callChance = 0;
    [SerializeField]
    private float   _hpRatioToRunCall = 0.0f;

    [SerializeField]
    private int     _buffChance = 0;
    [SerializeField]
    private float   _hpRatioToRunBuff = 0.0f;

    //-------------------------------------------------------------------------------------------------------------------------------

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();
    }

    //-------------------------------------------------------------------------------------------------------------------------------

    protected override IEnumerator CheckSkillAvailable()
    {
        while (true)
        {
            int randomValue = Random.Range(0, 100);
            if (randomValue > _defaultAttackChance)
            {
                if (_started)
                {
                    for (int i = 0; i < _skillControllers.Count; ++i)
                    {
                        BaseSkillController skillController = _skillControllers[i];

                        // ✅ Check Level
                        if (_statusData.level < skillController.acquiredLevel)
                            continue;

                        // Reached only when the monster's level is at least the skill's
                        // acquiredLevel; a controller with acquiredLevel 5 is skipped until the
                        // monster reaches level 5.
                        switch (skillController.skillData.skillId)
                        {
                            case SkillId.OculusPulling:
                                if (false == _skillIndexQueue.Contains(i))
                                {
                                    if (_skillAvailable[i])
                                    {
                                        // Reuses randomValue for a fresh, independent roll, since
                                        // the outer roll has already done its job. With default 30
                                        // and pulling 50, a pass clears both rolls about 69% × 50%
                                        // ≈ 35% of the time.
                                        randomValue = Random.Range(0, 100);
                                        if (randomValue < _pullingChance)
                                        {
                                            lock (_skillIndexQueue)
                                            {
                                                // Pulling goes to the end of the queue, and inside
                                                // the same lock OculusRoundExplosion1 is passed to
                                                // AddChainSkill, so that chain is requested only
                                                // when pulling itself was queued.
                                                _skillIndexQueue.Add(i);

                                                AddChainSkill(SkillId.OculusRoundExplosion1);
                                            }
                                        }
                                    }
                                }
                                break;
                            case SkillId.OculusRoundExplosion2:
                                if (false == _skillIndexQueue.Contains(i))
                                {
                                    if (_skillAvailable[i])
                                    {
                                        randomValue = Random.Range(0, 100);
                                        if (randomValue < _roundExplosion2Chance)
                                        {
                                            float x = _skillControllers[i].skillData.effectiveRangeX;
                                            float y = _skillControllers[i].skillData.effectiveRangeY;
                                            // The chance roll comes before this range check, so a
                                            // failed roll skips the check entirely.
                                            bool isAvailable = CheckCloseRangeEnemy(x, y, 2);

                                            if (isAvailable)
                                            {
                                                lock (_skillIndexQueue)
                                                {
                                                    // Inserted at index 0, ahead of everything already
                                                    // queued, rather than appended like pulling.
                                                    _skillIndexQueue.Insert(0, i);
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                            case SkillId.OculusLineExplosion:
                                if (false == _skillIndexQueue.Contains(i))
                                {
                                    if (_skillAvailable[i])
                                    {
                                        randomValue = Random.Range(0, 100);
                                        if (randomValue < _lineExplosionChance)
                                        {
                                            // The line's X reach is a fixed 1000 instead of the
                                            // skill's effective X range; Y still comes from the
                                            // skill data.
                                            float x = 1000;
                                            float y = _skillControllers[i].skillData.effectiveRangeY;
                                            bool isAvailable = CheckEnemyInLine(x, y, 1);

                                            if (isAvailable)
                                            {
                                                lock (_skillIndexQueue)
                                                {
                                                    _skillIndexQueue.Insert(0, i);
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                            // Magic Ball and Meteor have no range or HP condition here; their
                            // chances go straight to AddSkill.
                            case SkillId.OculusMagicBall: AddSkill(i, _magicBallChance); break;
                            case SkillId.OculusMeteor: AddSkill(i, _meteorChance); break;
                            case SkillId.OculusCall:
                                {
                                    // Percent threshold: max HP 5000 with ratio 25 gives 1250, so
                                    // Call is offered below 1250 HP.
                                    int hpConditionValue = (int)(_statusData.totalMaxHp * (_hpRatioToRunCall * 0.01f));
                                    if (_statusData.currentHp < hpConditionValue)
                                        AddSkill(i, _callChance);
                                }
                                break;
                            case SkillId.OculusBuff:
                                {
                                    // Buff has its own threshold, read the same way as Call's;
                                    // with ratio 0 the threshold is 0, and the buff is offered
                                    // only below 0 HP.
                                    int hpConditionValue = (int)(_statusData.totalMaxHp * (_hpRatioToRunBuff * 0.01f));
                                    if (_statusData.currentHp < hpConditionValue)
                                        AddSkill(i, _buffChance);
                                }
                                break;
                        }
                    }
                }
            }

            yield return new WaitForSeconds(1);
        }
    }
}
