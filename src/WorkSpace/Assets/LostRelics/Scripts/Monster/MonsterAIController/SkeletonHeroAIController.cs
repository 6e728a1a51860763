/*
 * Picks and runs skills for this monster. CheckSkillAvailable fills _skillIndexQueue once per
 * second: Sword Spin and Sword Arrow are rolled here and put at the queue front when their range
 * check passes, Jump goes through AddSkill, and Call and Buff are offered only below HP
 * thresholds. RunAction works on the queue head each time it is called. Buff is started there
 * against a target from SelectTarget and given its cooldown, and every other skill goes through
 * RunSkill. With nothing queued, the monster falls back to a normal attack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SkeletonHeroAIController : BaseMonsterAIController
{
    [SerializeField]
    private int     _defaultAttackChance = 0;

    [SerializeField]
    private int     _swordSpinChance = 0;

    [SerializeField]
    private int     _jumpChance = 0;

    [SerializeField]
    private int     _swordArrowChance = 0;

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

    public override void RunAction()
    {
        // ✅ Check Actiable
        if (_isActivated)
        {
            // Nothing runs until started, while the controller cannot act, or during an attack
            // animation; these checks gate both skills and normal attacks.
            if (_started && false == _selfController.cannotAction && false == _selfController.attackModule.isAttackingAnimation)
            {
                // The null check comes before Count, so an unset queue falls through to the normal
                // attack branch.
                if (_availableSkill && null != _skillIndexQueue && 0 < _skillIndexQueue.Count)
                {
                    // While the skill module is reserved, the queued skill waits and no normal
                    // attack runs either, because the attack branch is the else of the queue
                    // check.
                    if (false == _selfController.skillModule.isReserved)
                    {
                        // Only the head of the queue is considered on each call; Sword Spin and
                        // Sword Arrow are inserted at index 0, so they are taken before entries
                        // already queued.
                        int index = _skillIndexQueue[0];
                        BaseActiveSkillData activeSkillData = _skillControllers[index].skillData;
                        switch (activeSkillData.skillId)
                        {
                            case SkillId.SkeletonHeroBuff:
                                {
                                    Transform target = null;

                                    target = SelectTarget(true);

                                    // With no target, the buff's index is dropped so the queue
                                    // moves on, and nothing else runs this call. List.Remove
                                    // deletes the first entry equal to index, which is the head it
                                    // was read from.
                                    if (null == target)
                                    {
                                        lock (_skillIndexQueue)
                                        {
                                            _skillIndexQueue.Remove(index);
                                        }
                                        return;
                                    }

                                    // ✅ Start Attack
                                    _selfController.OnAttack(target);

                                    // ✅ Start Skill
                                    _selfController.OnSkill(target, index, this);

                                    // The buff starts with OnAttack and then OnSkill on the same
                                    // target. Its cooldown coroutine is started here with the
                                    // skill's coolTime, because this path does not go through
                                    // RunSkill.
                                    StartCoroutine(RunSkillCoolTime(index, _skillControllers[index].skillData.coolTime));
                                }
                                break;
                            default:
                                // Every other skill, including Sword Spin and Sword Arrow, is
                                // handed to RunSkill with the queue-head index.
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
                    // Reached when skills are off or the queue is empty, and only if attacking is
                    // allowed and the character data marks the character as attackable.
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
                            // Sword Spin requires its index not already queued, the skill
                            // available, a second roll under _swordSpinChance, and
                            // CheckCloseRangeEnemy returning true for the skill's effective X and
                            // Y; only then is it put at the front.
                            case SkillId.SkeletonHeroSwordSpin:
                                if (false == _skillIndexQueue.Contains(i))
                                {
                                    if (_skillAvailable[i])
                                    {
                                        randomValue = Random.Range(0, 100);
                                        if (randomValue < _swordSpinChance)
                                        {
                                            float x = _skillControllers[i].skillData.effectiveRangeX;
                                            float y = _skillControllers[i].skillData.effectiveRangeY;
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
                            case SkillId.SkeletonHeroJump: AddSkill(i, _jumpChance); break;
                            case SkillId.SkeletonHeroSwordArrow:
                                if (false == _skillIndexQueue.Contains(i))
                                {
                                    if (_skillAvailable[i])
                                    {
                                        randomValue = Random.Range(0, 100);
                                        if (randomValue < _swordArrowChance)
                                        {
                                            float x = _skillControllers[i].skillData.effectiveRangeX;
                                            float y = _skillControllers[i].skillData.effectiveRangeY;
                                            // Sword Arrow follows the same steps but uses the
                                            // in-line check instead of the close-range one.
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
                            case SkillId.SkeletonHeroCall:
                                {
                                    // Example: max HP 800 with ratio 25 gives 200, so Call is
                                    // offered below 200 HP.
                                    int hpConditionValue = (int)(_statusData.totalMaxHp * (_hpRatioToRunCall * 0.01f));
                                    if (_statusData.currentHp < hpConditionValue)
                                        AddSkill(i, _callChance);
                                }
                                break;
                            case SkillId.SkeletonHeroBuff:
                                {
                                    // Buff has its own threshold, and a queued buff still needs
                                    // SelectTarget to return a target in RunAction, or it is
                                    // dropped from the queue.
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
