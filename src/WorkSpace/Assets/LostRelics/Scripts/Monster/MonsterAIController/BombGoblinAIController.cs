/*
 * Chooses which bomb skills this goblin may use, once per second. A roll above
 * _defaultAttackChance, with _started set, opens a pass that walks every skill controller and
 * passes each matching index to AddSkill with that bomb's chance. Random Bomb and Buff are both
 * gated by HP, each with its own percent threshold, so they can unlock at different points of the
 * fight. The other five skills are offered on every open pass.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BombGoblinAIController : BaseMonsterAIController
{
    [SerializeField]
    private int     _defaultAttackChance = 0;

    [SerializeField]
    private int     _stunBombChance = 0;

    [SerializeField]
    private int     _normalBombChance = 0;

    [SerializeField]
    private int     _randomBombChance = 0;
    /// <summary>
    /// Percent of total max HP below which Random Bomb is offered; the default 0 keeps it out
    /// unless HP is below 0.
    /// </summary>
    [SerializeField]
    private float   _hpRatioToRunRandomBomb = 0.0f;

    [SerializeField]
    private int     _selfBombChance = 0;

    [SerializeField]
    private int     _randomDelayBombChance = 0;

    [SerializeField]
    private int     _twoBombChance = 0;

    [SerializeField]
    private int     _buffChance = 0;
    /// <summary>
    /// A separate percent threshold for the buff, read the same way as the Random Bomb one.
    /// </summary>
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
                        switch (skillController.skillData.skillId)
                        {
                            case SkillId.BombGoblinStunBomb: AddSkill(i, _stunBombChance); break;
                            case SkillId.BombGoblinNormalBomb: AddSkill(i, _normalBombChance); break;
                            case SkillId.BombGoblinRandomBomb:
                                {
                                    // Example: max HP 2000 and ratio 50 give 1000, so Random Bomb
                                    // is offered from 999 HP downward; the comparison is strict.
                                    int hpConditionValue = (int)(_statusData.totalMaxHp * (_hpRatioToRunRandomBomb * 0.01f));
                                    if (_statusData.currentHp < hpConditionValue)
                                        AddSkill(i, _randomBombChance);
                                }
                                break;
                            case SkillId.BombGoblinSelfBomb: AddSkill(i, _selfBombChance); break;
                            case SkillId.BombGoblinRandomDelayBomb: AddSkill(i, _randomDelayBombChance); break;
                            case SkillId.BombGoblinTwoBomb: AddSkill(i, _twoBombChance); break;
                            case SkillId.BombGoblinBuff:
                                {
                                    int hpConditionValue = (int)(_statusData.totalMaxHp * (_hpRatioToRunBuff * 0.01f));
                                    if (_statusData.currentHp < hpConditionValue)
                                        AddSkill(i, _buffChance);
                                }
                                break;
                        }
                    }
                }
            }

            // One pass per second of scaled game time, whether or not the roll opened a pass.
            yield return new WaitForSeconds(1);
        }
    }
}
