/*
 * Drives this boss with one shared roll per second that selects at most one skill, rather than
 * giving every skill its own roll. SetChanceRange lays the inspector chances end to end on the
 * 0..99 roll line, default attack first. CheckSkillAvailable rolls and skips the pass when the
 * roll lands in the default range; otherwise it asks CheckSkillChance which skill owns the roll.
 * The selected skill is queued if a matching controller exists, and the line skills are queued
 * only when their line check passes. Summon is checked apart from the roll against an HP
 * threshold, and Activate queues the summon bomb on first activation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InannaAIController : BaseMonsterAIController
{
    [SerializeField]
    private int     _defaultAttackChance = 0;

    [SerializeField]
    private int     _swordAttackChance = 0;

    [SerializeField]
    private int     _pushLineChance = 0;

    [SerializeField]
    private int     _darkFieldChance = 0;

    [SerializeField]
    private int     _darkShieldChance = 0;

    [SerializeField]
    private int     _targetBoomChance = 0;

    [SerializeField]
    private int     _patternBoomChance = 0;

    [SerializeField]
    private int     _allStunChance = 0;

    [SerializeField]
    private int     _oneKillChance = 0;

    [SerializeField]
    private int     _summonChance = 0;
    /// <summary>
    /// An int percent of max HP, used below with a threshold that is one higher and inclusive.
    /// </summary>
    [SerializeField]
    private int     _hpRatioToRunSummon = 0;

    /// <summary>
    /// Inclusive roll bounds filled by SetChanceRange; each pair spans as many values as its
    /// chance, and a chance of 0 leaves Max one below Min, so no roll matches.
    /// </summary>
    private int _defaultAttackChanceRangeMin = 0;
    private int _defaultAttackChanceRangeMax = 0;

    private int _swordAttackChanceRangeMin = 0;
    private int _swordAttackChanceRangeMax = 0;

    private int _pushLineChanceRangeMin = 0;
    private int _pushLineChanceRangeMax = 0;

    private int _darkFieldChanceRangeMin = 0;
    private int _darkFieldChanceRangeMax = 0;

    private int _darkShieldChanceRangeMin = 0;
    private int _darkShieldChanceRangeMax = 0;

    private int _targetBoomChanceRangeMin = 0;
    private int _targetBoomChanceRangeMax = 0;

    private int _patternBoomChanceRangeMin = 0;
    private int _patternBoomChanceRangeMax = 0;

    private int _allStunChanceRangeMin = 0;
    private int _allStunChanceRangeMax = 0;

    private int _oneKillChanceRangeMin = 0;
    private int _oneKillChanceRangeMax = 0;

    //-------------------------------------------------------------------------------------------------------------------------------
    
    public override void ReleaseSelf()
    {
        base.ReleaseSelf();
    }

    //-------------------------------------------------------------------------------------------------------------------------------

    protected override void SetChanceRange()
    {
        int startValue = 0;

        _defaultAttackChanceRangeMin = startValue;
        _defaultAttackChanceRangeMax = startValue + _defaultAttackChance - 1;

        startValue = _defaultAttackChanceRangeMax + 1;
        _swordAttackChanceRangeMin = startValue;
        _swordAttackChanceRangeMax = startValue + _swordAttackChance - 1;

        startValue = _swordAttackChanceRangeMax + 1;
        _pushLineChanceRangeMin = startValue;
        _pushLineChanceRangeMax = startValue + _pushLineChance - 1;

        startValue = _pushLineChanceRangeMax + 1;
        _darkFieldChanceRangeMin = startValue;
        _darkFieldChanceRangeMax = startValue + _darkFieldChance - 1;

        startValue = _darkFieldChanceRangeMax + 1;
        _darkShieldChanceRangeMin = startValue;
        _darkShieldChanceRangeMax = startValue + _darkShieldChance - 1;

        startValue = _darkShieldChanceRangeMax + 1;
        _targetBoomChanceRangeMin = startValue;
        _targetBoomChanceRangeMax = startValue + _targetBoomChance - 1;

        startValue = _targetBoomChanceRangeMax + 1;
        _patternBoomChanceRangeMin = startValue;
        _patternBoomChanceRangeMax = startValue + _patternBoomChance - 1;

        startValue = _patternBoomChanceRangeMax + 1;
        _allStunChanceRangeMin = startValue;
        _allStunChanceRangeMax = startValue + _allStunChance - 1;

        startValue = _allStunChanceRangeMax + 1;
        _oneKillChanceRangeMin = startValue;
        // Summon is not placed on the roll line; its chance is handed to AddSkill separately,
        // behind an HP check.
        _oneKillChanceRangeMax = startValue + _oneKillChance - 1;
    }

    /// <summary>
    /// Maps a roll to the first skill range containing it, checked in the order SetChanceRange
    /// builds them; a roll in the default range or past the last range returns SkillId.None. With
    /// the example ranges above, 45 gives InannaSwordAttack, 65 gives InannaPushLine and 80 gives
    /// None.
    /// </summary>
    private SkillId CheckSkillChance(int randomValue)
    {
        SkillId selectedSkillId = SkillId.None;

        if (_swordAttackChanceRangeMin <= randomValue && randomValue <= _swordAttackChanceRangeMax) { selectedSkillId = SkillId.InannaSwordAttack; }
        else if (_pushLineChanceRangeMin <= randomValue && randomValue <= _pushLineChanceRangeMax) { selectedSkillId = SkillId.InannaPushLine; }
        else if (_darkFieldChanceRangeMin <= randomValue && randomValue <= _darkFieldChanceRangeMax) { selectedSkillId = SkillId.InannaDarkField; }
        else if (_darkShieldChanceRangeMin <= randomValue && randomValue <= _darkShieldChanceRangeMax) { selectedSkillId = SkillId.InannaDarkShield; }
        else if (_targetBoomChanceRangeMin <= randomValue && randomValue <= _targetBoomChanceRangeMax) { selectedSkillId = SkillId.InannaTargetBoom; }
        else if (_patternBoomChanceRangeMin <= randomValue && randomValue <= _patternBoomChanceRangeMax) { selectedSkillId = SkillId.InannaPatternBoom; }
        else if (_allStunChanceRangeMin <= randomValue && randomValue <= _allStunChanceRangeMax) { selectedSkillId = SkillId.InannaAllStun; }
        else if (_oneKillChanceRangeMin <= randomValue && randomValue <= _oneKillChanceRangeMax) { selectedSkillId = SkillId.InannaOneKill; }

        return selectedSkillId;
    }

    public override void Activate()
    {
        // Only acts while _isActivated is false; the summon bomb is queued for the first
        // controller with that id only, through the AddSkill overload that takes no chance.
        if (false == _isActivated)
        {
            base.Activate();

            int skillCount = _skillControllers.Count;
            for (int i = 0; i < skillCount; ++i)
            {
                if (_skillControllers[i].skillData.skillId == SkillId.InannaSummonBomb)
                {
                    AddSkill(i);
                    break;
                }
            }
        }
    }

    protected override IEnumerator CheckSkillAvailable()
    {
        while (true)
        {
            int randomValue = Random.Range(0, 100);
            // The pass continues only for rolls outside the inclusive default range: with default
            // 40 the range is 0..39, so rolls 40..99 go on. A default of 0 gives 0..-1, so every
            // roll continues.
            if (randomValue < _defaultAttackChanceRangeMin || _defaultAttackChanceRangeMax < randomValue)
            {
                if (_started)
                {
                    // At most one skill id comes back per pass, so only that skill and the summon
                    // can be offered in this pass.
                    SkillId selectedSkillId = CheckSkillChance(randomValue);

                    for (int i = 0; i < _skillControllers.Count; ++i)
                    {
                        BaseSkillController skillController = _skillControllers[i];
                        if (selectedSkillId == skillController.skillData.skillId)
                        {
                            switch (selectedSkillId)
                            {
                                case SkillId.InannaSwordAttack:
                                    // Sword attack is appended to the end of the queue only if its
                                    // index is not already queued, the skill is available, and
                                    // CheckEnemyInLine returns true for the skill's effective X
                                    // and Y range.
                                    if (false == _skillIndexQueue.Contains(i))
                                    {
                                        if (_skillAvailable[i])
                                        {
                                            float x = _skillControllers[i].skillData.effectiveRangeX;
                                            float y = _skillControllers[i].skillData.effectiveRangeY;
                                            bool isAvailable = CheckEnemyInLine(x, y, 1);

                                            if (isAvailable)
                                            {
                                                lock (_skillIndexQueue)
                                                {
                                                    _skillIndexQueue.Add(i);
                                                }
                                            }
                                        }
                                    }
                                    break;
                                case SkillId.InannaPushLine:
                                    if (false == _skillIndexQueue.Contains(i))
                                    {
                                        if (_skillAvailable[i])
                                        {
                                            // Push line uses half the screen width from CameraUtil
                                            // as its X reach instead of the skill's own effective
                                            // X range; Y still comes from the skill data.
                                            float x = CameraUtil.instance.halfScreenWidth;
                                            float y = _skillControllers[i].skillData.effectiveRangeY;
                                            bool isAvailable = CheckEnemyInLine(x, y, 1);

                                            if (isAvailable)
                                            {
                                                lock (_skillIndexQueue)
                                                {
                                                    _skillIndexQueue.Add(i);
                                                }
                                            }
                                        }
                                    }
                                    break;
                                case SkillId.InannaDarkField:
                                case SkillId.InannaDarkShield:
                                case SkillId.InannaTargetBoom:
                                case SkillId.InannaPatternBoom:
                                case SkillId.InannaAllStun:
                                case SkillId.InannaOneKill:
                                    {
                                        // These six have no range check here, and the roll has
                                        // already chosen them, so the overload without a chance is
                                        // used.
                                        AddSkill(i);
                                    }
                                    break;
                            }
                        }

                        // ✅ Extra
                        switch (skillController.skillData.skillId)
                        {
                            // Runs for every controller on every open pass, whatever skill the
                            // roll selected, so summon can be offered in the same pass as another
                            // skill.
                            case SkillId.InannaSummon:
                                {
                                    // The threshold is one higher and inclusive: max HP 1000 with
                                    // ratio 25 gives 250 + 1 = 251, so summon is offered from 251
                                    // HP downward; with ratio 0 it is offered at 1 HP or less.
                                    int hpConditionValue = (int)(_statusData.totalMaxHp * (_hpRatioToRunSummon * 0.01f)) + 1;
                                    if (_statusData.currentHp <= hpConditionValue)
                                        AddSkill(i, _summonChance);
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
