/*
 * Chooses special skills for this boss on a one-second cycle. Each pass rolls once and goes on
 * only when the roll beats _defaultAttackChance and _started is set. Every skill controller is
 * then matched by skill id, and its index is passed to AddSkill with the chance configured for
 * that skill. Night of Frenzy is offered only while current HP is below a percentage of max HP.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArianaBossAIController : BaseMonsterAIController
{
    [SerializeField]
    private int     _defaultAttackChance = 0;

    [SerializeField]
    private int     _nightOfFrenzyChance = 0;
    [SerializeField]
    private float   _hpRatioToRunFrezy = 0.0f;

    [SerializeField]
    private int     _bloodyMadnessChance = 0;

    [SerializeField]
    private int     _dragonDanceChance = 0;

    [SerializeField]
    private int     _spreadFearChance = 0;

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
            // Int Random.Range excludes its upper bound, so the roll is 0..99; with
            // _defaultAttackChance 30 the values 0..30 end the pass and 69 of 100 rolls continue.
            if (randomValue > _defaultAttackChance)
            {
                if (_started)
                {
                    for (int i = 0; i < _skillControllers.Count; ++i)
                    {
                        BaseSkillController skillController = _skillControllers[i];
                        switch (skillController.skillData.skillId)
                        {
                            case SkillId.A105_NightOfFrenzy:
                                {
                                    // The ratio is a percent: max HP 1000 with ratio 25 gives 250,
                                    // so frenzy is offered at 249 HP but not at 250; the default
                                    // ratio 0 gives a threshold of 0.
                                    int hpConditionValue = (int)(_statusData.totalMaxHp * (_hpRatioToRunFrezy * 0.01f));
                                    if (_statusData.currentHp < hpConditionValue)
                                        AddSkill(i, _nightOfFrenzyChance);
                                }
                                break;
                            case SkillId.A103_BloodyMadness: AddSkill(i, _bloodyMadnessChance); break;
                            case SkillId.A101_DragonDance: AddSkill(i, _dragonDanceChance); break;
                            case SkillId.A102_SpreadFear: AddSkill(i, _spreadFearChance); break;
                        }
                    }
                }
            }

            yield return new WaitForSeconds(1);
        }
    }
}
