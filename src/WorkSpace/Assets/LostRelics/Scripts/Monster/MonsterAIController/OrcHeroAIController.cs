/*
 * Chooses skills for this monster once per second. A roll above _defaultAttackChance, with
 * _started set, opens a pass that hands each matching controller's index to AddSkill with that
 * skill's chance. Jump and Dash are offered on every open pass, while Call and Buff are offered
 * only while current HP is below their own percent-of-max-HP thresholds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OrcHeroAIController : BaseMonsterAIController
{
    [SerializeField]
    private int _defaultAttackChance = 0;

    [SerializeField]
    private int _jumpAttackChance = 0;

    [SerializeField]
    private int _dashAttackChance = 0;

    [SerializeField]
    private int _callChance = 0;
    [SerializeField]
    private float _hpRatioToRunCall = 0.0f;

    [SerializeField]
    private int _buffChance = 0;
    [SerializeField]
    private float _hpRatioToRunBuff = 0.0f;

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
            // The roll is 0..99, so a _defaultAttackChance of 99 or more blocks every pass, and 0
            // lets 99 of 100 rolls through.
            if (randomValue > _defaultAttackChance)
            {
                if (_started)
                {
                    for (int i = 0; i < _skillControllers.Count; ++i)
                    {
                        BaseSkillController skillController = _skillControllers[i];

                        switch (skillController.skillData.skillId)
                        {
                            case SkillId.OrcHeroJump: AddSkill(i, _jumpAttackChance); break;
                            case SkillId.OrcHeroDash: AddSkill(i, _dashAttackChance); break;
                            case SkillId.OrcHeroCall:
                                {
                                    // Example: max HP 1200 with ratio 50 gives 600, so Call is
                                    // offered at 599 HP; the truncation to int happens after
                                    // multiplying.
                                    int hpConditionValue = (int)(_statusData.totalMaxHp * (_hpRatioToRunCall * 0.01f));
                                    if (_statusData.currentHp < hpConditionValue)
                                        AddSkill(i, _callChance);
                                }
                                break;
                            case SkillId.OrcHeroBuff:
                                {
                                    // Buff uses its own ratio, so Call and Buff can unlock at
                                    // different HP levels.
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
