/*
 * Chooses skills for this monster once per second. A roll above _defaultAttackChance, with
 * _started set, opens a pass. Poison Ball, Explosion and Knock Back go through AddSkill with their
 * chances, and Poison Field goes only below an HP threshold. Round Stun is checked in full here
 * and, once queued, may chain a Call. The switch has no case of its own for Call, so _callChance
 * is used only in that chain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OrcHeroWizardAIController : BaseMonsterAIController
{
    [SerializeField]
    private int _defaultAttackChance = 0;

    [SerializeField]
    private int _poisonBallChance = 0;

    [SerializeField]
    private int _explosionChance = 0;

    /// <summary>
    /// Chance of chaining a Call, rolled only after a Round Stun has been queued.
    /// </summary>
    [SerializeField]
    private int _callChance = 0;

    [SerializeField]
    private int _knockBackChance = 0;

    [SerializeField]
    private int _roundStunChance = 0;

    [SerializeField]
    private int _poisonFieldChance = 0;
    [SerializeField]
    private float _hpRatioToRunPoisonField = 0.0f;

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
                        switch (skillController.skillData.skillId)
                        {
                            case SkillId.OrcHeroWizardPoisonBall: AddSkill(i, _poisonBallChance); break;
                            case SkillId.OrcHeroWizardExplosion: AddSkill(i, _explosionChance); break;
                            case SkillId.OrcHeroWizardKnockBack: AddSkill(i, _knockBackChance); break;
                            case SkillId.OrcHeroWizardRoundStun:
                                // Round Stun needs its index absent from the queue, the skill
                                // available, a roll under _roundStunChance, and
                                // CheckCloseRangeEnemy returning true for its effective X and Y
                                // range.
                                if (false == _skillIndexQueue.Contains(i))
                                {
                                    if (_skillAvailable[i])
                                    {
                                        randomValue = Random.Range(0, 100);
                                        if (randomValue < _roundStunChance)
                                        {
                                            float x = _skillControllers[i].skillData.effectiveRangeX;
                                            float y = _skillControllers[i].skillData.effectiveRangeY;
                                            bool isAvailable = CheckCloseRangeEnemy(x, y, 2);

                                            if (isAvailable)
                                            {
                                                lock (_skillIndexQueue)
                                                {
                                                    // The stun goes to the front of the queue, ahead of
                                                    // entries already queued.
                                                    _skillIndexQueue.Insert(0, i);

                                                    // A third roll, so the chance is conditional: in
                                                    // open passes where the stun is available and the
                                                    // range check passes, 40% × 50% = 20% chain a Call
                                                    // when _roundStunChance is 40 and _callChance is 50.
                                                    randomValue = Random.Range(0, 100);
                                                    if (randomValue < _callChance)
                                                    {
                                                        // The Call is passed to InsertChainSkill with 1,
                                                        // inside the same lock as the stun insert.
                                                        InsertChainSkill(SkillId.OrcHeroWizardCall, 1);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                            case SkillId.OrcHeroWizardPoisonField:
                                { 
                                    // Example: max HP 3000 and ratio 50 give 1500, so Poison Field
                                    // is offered from 1499 HP down.
                                    int hpConditionValue = (int)(_statusData.totalMaxHp * (_hpRatioToRunPoisonField * 0.01f));
                                    if (_statusData.currentHp < hpConditionValue)
                                        AddSkill(i, _poisonFieldChance);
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
