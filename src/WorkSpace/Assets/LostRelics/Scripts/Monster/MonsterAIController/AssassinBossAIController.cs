/*
 * Chooses special skills for this boss on a one-second cycle. A single roll per pass must beat
 * _defaultAttackChance, and _started must be set, before any skill is offered. Each controller
 * whose skill id matches one of the three cases is passed to AddSkill with its configured chance.
 * Aura of Death is offered only while current HP is under _hpRatioToRunAura percent of max HP.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AssassinBossAIController : BaseMonsterAIController
{
    [SerializeField]
    private int         _defaultAttackChance = 0;

    [SerializeField]
    private int         _auraOfDeathChance = 0;
    [SerializeField]
    private float       _hpRatioToRunAura = 0.0f;

    [SerializeField]
    private int         _deathThroesChance = 0;

    [SerializeField]
    private int        _midnightRaidChance = 0;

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
                            case SkillId.A121_AuraOfDeath:
                                {
                                    // The cast to int truncates: max HP 999 with ratio 50 gives
                                    // 499.5, so the threshold is 499 and the aura is offered only
                                    // from 498 HP down.
                                    int hpConditionValue = (int)(_statusData.totalMaxHp * (_hpRatioToRunAura * 0.01f));
                                    if (_statusData.currentHp < hpConditionValue)
                                        AddSkill(i, _auraOfDeathChance);
                                }
                                break;
                            case SkillId.A122_DeathThroes: AddSkill(i, _deathThroesChance); break;
                            case SkillId.A120_MidnightRaid: AddSkill(i, _midnightRaidChance); break;
                        }
                    }
                }
            }

            yield return new WaitForSeconds(1);
        }
    }
}
