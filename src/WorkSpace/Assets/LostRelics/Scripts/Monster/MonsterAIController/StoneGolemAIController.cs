/*
 * Picks and runs skills for this golem. CheckSkillAvailable fills _skillIndexQueue once per
 * second: Laser and Round Shock are rolled here and put at the queue front when their range check
 * passes, Jump is appended and chains a Laser, Stun Attack and Spin go through AddSkill, and
 * Earthquake and Buff are offered only below HP thresholds. RunAction works on the queue head on
 * each call. Stun Attack is started there against a target from GetCloseRangeTarget and given its
 * own cooldown, while every other skill goes through RunSkill. With nothing queued, the golem
 * falls back to a normal attack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StoneGolemAIController : BaseMonsterAIController
{
    [SerializeField]
    private int     _defaultAttackChance = 0;

    [SerializeField]
    private int     _stunAttackChance = 0;

    [SerializeField]
    private int     _laserChance = 0;

    [SerializeField]
    private int     _shockChance = 0;

    [SerializeField]
    private int     _earthquakeChance = 0;
    [SerializeField]
    private float   _hpRatioToRunEarthquake = 0.0f;
    
    [SerializeField]
    private int     _spinChance = 0;

    [SerializeField]
    private int     _buffChance = 0;
    [SerializeField]
    private float   _hpRatioToRunBuff = 0.0f;

    [SerializeField]
    private int     _jumpChance = 0;

    //-------------------------------------------------------------------------------------------------------------------------------

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();
    }

    //-------------------------------------------------------------------------------------------------------------------------------

    public override void RunAction()
    {
        // ✅ Check Actiable
        if (_isActivated)
        {
            // Skills and normal attacks both wait while not started, while the controller cannot
            // act, or during an attack animation.
            if (_started && false == _selfController.cannotAction && false == _selfController.attackModule.isAttackingAnimation)
            {
                // A null or empty queue, or _availableSkill being off, falls through to the normal
                // attack branch.
                if (_availableSkill && null != _skillIndexQueue && 0 < _skillIndexQueue.Count)
                {
                    // If the skill module is reserved, the head stays queued and no normal attack
                    // runs this call.
                    if (false == _selfController.skillModule.isReserved)
                    {
                        // Only the head is considered; Laser and Round Shock are inserted at index
                        // 0, so they run before entries already queued.
                        int index = _skillIndexQueue[0];
                        BaseActiveSkillData activeSkillData = _skillControllers[index].skillData;
                        switch (activeSkillData.skillId)
                        {
                            case SkillId.StoneGolemStunAttack:
                                {
                                    Transform target = null;

                                    // The target search uses the skill's invokingRange as distance
                                    // and half the golem's Y size plus 10 as acceptance, so a
                                    // halfSizeY of 40 gives 50.
                                    float distance = activeSkillData.invokingRange;
                                    float acceptance = _selfController.halfSizeY + 10.0f;
                                    target = GetCloseRangeTarget(distance, acceptance);

                                    // With no target, the index is removed and the call ends
                                    // without an attack. List.Remove deletes the first entry equal
                                    // to index, which is the head it was read from.
                                    if (null == target)
                                    {
                                        lock (_skillIndexQueue)
                                        {
                                            _skillIndexQueue.Remove(index);
                                        }
                                        return;
                                    }

                                    // ✅ Start Skill
                                    _selfController.OnSkill(target, index, this);

                                    // Unlike the Skeleton Hero buff, this path makes no OnAttack
                                    // call; _resetTarget is raised only here, after OnSkill has
                                    // been given the target.
                                    _resetTarget = true;

                                    // The cooldown starts here with the skill's coolTime, because
                                    // this path does not go through RunSkill.
                                    StartCoroutine(RunSkillCoolTime(index, _skillControllers[index].skillData.coolTime));
                                }
                                break;
                            default:
                                // Every skill except Stun Attack is handed to RunSkill with the
                                // queue-head index.
                                RunSkill(index);
                                break;
                        }
                    }
                    else
                    {
                        // ✅ Do nothing. Now skill module was reserved
                    }
                }
                else if (_availableAttaking && _selfController.characterData.attackable)
                {
                    RunAttacking();
                }
            }
        }
    }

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

                        switch (skillController.skillData.skillId)
                        {
                            // Stun Attack gets no range check here; RunAction looks for a close
                            // target when it reaches the head and drops the skill if none is
                            // found.
                            case SkillId.StoneGolemStunAttack: AddSkill(i, _stunAttackChance); break;
                            case SkillId.StoneGolemLaser:
                                if (false == _skillIndexQueue.Contains(i))
                                {
                                    if (_skillAvailable[i])
                                    {
                                        // Laser requires its index not already queued, the skill
                                        // available, a second roll under _laserChance, and
                                        // CheckEnemyInLine returning true for a fixed X reach of
                                        // 1000 and the skill's effective Y.
                                        randomValue = Random.Range(0, 100);
                                        if (randomValue < _laserChance)
                                        {
                                            float x = 1000;
                                            float y = _skillControllers[i].skillData.effectiveRangeY;
                                            bool isAvailable = CheckEnemyInLine(x, y, 1);

                                            if (isAvailable)
                                            {
                                                lock (_skillIndexQueue)
                                                {
                                                    // Placed at the front, ahead of entries already
                                                    // queued.
                                                    _skillIndexQueue.Insert(0, i);
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                            case SkillId.StoneGolemRoundShock:
                                if (false == _skillIndexQueue.Contains(i))
                                {
                                    if (_skillAvailable[i])
                                    {
                                        randomValue = Random.Range(0, 100);
                                        if (randomValue < _shockChance)
                                        {
                                            float x = _skillControllers[i].skillData.effectiveRangeX;
                                            float y = _skillControllers[i].skillData.effectiveRangeY;
                                            // Round Shock uses the close-range check with the
                                            // skill's own effective X and Y instead of a line.
                                            bool isAvailable = CheckCloseRangeEnemy(x, y, 1);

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
                            case SkillId.StoneGolemEarthquake:
                                {
                                    // Example: max HP 4000 with ratio 25 gives 1000, so Earthquake
                                    // is offered below 1000 HP.
                                    int hpConditionValue = (int)(_statusData.totalMaxHp * (_hpRatioToRunEarthquake * 0.01f));
                                    if (_statusData.currentHp < hpConditionValue)
                                        AddSkill(i, _earthquakeChance);
                                }
                                break;
                            case SkillId.StoneGolemSpin: AddSkill(i, _spinChance); break;
                            case SkillId.StoneGolemBuff:
                                {
                                    // Buff has its own percent threshold; the default 0 keeps it
                                    // off unless HP is below 0.
                                    int hpConditionValue = (int)(_statusData.totalMaxHp * (_hpRatioToRunBuff * 0.01f));
                                    if (_statusData.currentHp < hpConditionValue)
                                        AddSkill(i, _buffChance);
                                }
                                break;
                            case SkillId.StoneGolemJump:
                                if (false == _skillIndexQueue.Contains(i))
                                {
                                    if (_skillAvailable[i])
                                    {
                                        randomValue = Random.Range(0, 100);
                                        if (randomValue < _jumpChance)
                                        {
                                            lock (_skillIndexQueue)
                                            {
                                                // Jump is appended at the end rather than inserted
                                                // at the front. In the same lock, StoneGolemLaser is
                                                // passed to AddChainSkill, so that chain is
                                                // requested only when Jump was queued.
                                                _skillIndexQueue.Add(i);

                                                AddChainSkill(SkillId.StoneGolemLaser);
                                            }
                                        }
                                    }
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
