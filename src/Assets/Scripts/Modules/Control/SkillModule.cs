/*
 * Builds and drives a character's active skills. Awake finds the caster (the parent object) and
 * the icon set and attack module beside this component. Init creates one skill controller per
 * entry in the caster's active skill set, and Invoke sends a chosen skill to its controller
 * according to which characters it may target. Skills already unlocked at the caster's level sit
 * at the front of the controller list in data order, and only those fill the sprite index and cool
 * time lists. A missing or invalid target leaves the module flagged non-target with its listener
 * kept, and Reserve followed by InvokeReserved replays a stored target, skill number and listener
 * later.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public class SkillModule : MonoBehaviour
{
    /// <summary>
    /// Parent transform, the casting character; Awake reads its behavior controller, and Self-range
    /// untargeted skills are invoked on it.
    /// </summary>
    protected Transform _invokerTransform = null;
    protected CharacterBehaviorController _invokerController;
    /// <summary>
    /// Icon set on this same object; its Init is called only after every skill controller and both
    /// parallel lists are filled.
    /// </summary>
    protected SkillIconSet _invokerSkillIconSet;
    /// <summary>
    /// Attack module beside this component; Enemy-target skills may be handed to it instead of
    /// being invoked directly.
    /// </summary>
    protected AttackModule _attackModule = null;

    /// <summary>
    /// Every skill controller: unlocked ones hold indexes 0 to n-1 in data order, locked ones
    /// follow. Each skill number taken by Invoke, IsValidTarget and DeactivateAuto is an index into
    /// this list.
    /// </summary>
    protected List<BaseSkillController> _skillControllers = null;
    /// <summary>
    /// Sprite index of each unlocked skill only, so entry k matches controller k.
    /// </summary>
    protected List<int> _skillIndexList = null;
    /// <summary>
    /// Total cool time of each unlocked skill, kept parallel to _skillIndexList.
    /// </summary>
    protected List<float> _skillCoolTimes = null;
    protected SkillAnimationData[] _skillAniDataArray = null;

    /// <summary>
    /// Last skill number passed to Invoke; the one-argument Invoke and currentSkillController reuse
    /// it.
    /// </summary>
    protected int _currentSkillNumber = 0;
    /// <summary>
    /// Set when a targeted skill got a null or invalid target; every Invoke, Reset and
    /// CancelReserved clear it.
    /// </summary>
    protected bool _isNonTarget;
    /// <summary>
    /// Set only by the three-argument Reserve; InvokeReserved does nothing while it is false.
    /// </summary>
    protected bool _isReserved;

    protected Transform _reservedTarget = null;
    protected int _reservedSkillNumber = 0;
    /// <summary>
    /// Listener for a pending call, stored by the three-argument Reserve or by an Invoke whose
    /// target was rejected, and reused by the one-argument Invoke.
    /// </summary>
    protected IBehaviorModuleListener _reservedListener = null;

    public List<BaseSkillController> skillControllers { get { return _skillControllers; } }
    public bool isNonTarget { get { return _isNonTarget; } set { _isNonTarget = value; } }
    public bool isReserved { get { return _isReserved; } set { _isReserved = value; } }
    public int currentSkillNumber { get { return _currentSkillNumber; } }
    /// <summary>
    /// Indexes the list directly, so Init must have added at least _currentSkillNumber + 1
    /// controllers.
    /// </summary>
    public BaseSkillController currentSkillController { get { return _skillControllers[_currentSkillNumber]; } }
    public SkillIconSet skillIconSet { get { return _invokerSkillIconSet; } }
    //--------------------------------------------------------------------------------------------------------------------
    //--------------------------------------------------------------------------------------------------------------------
    void Awake()
    {
        // The module object is a child of the character, so the parent is the caster.
        _invokerTransform = transform.parent;
        _invokerController = _invokerTransform.GetComponent<CharacterBehaviorController>();
        _invokerSkillIconSet = transform.GetComponent<SkillIconSet>();
        _attackModule = transform.GetComponent<AttackModule>();

        // The lists are created here rather than in Init, so Init only adds to them.
        _skillControllers = new List<BaseSkillController>();
        _skillIndexList = new List<int>();
        _skillCoolTimes = new List<float>();
    }
    //--------------------------------------------------------------------------------------------------------------------
    void OnDestroy()
    {
        ReleaseSelf();
    }
    //--------------------------------------------------------------------------------------------------------------------
    public void ReleaseSelf()
    {
        // Coroutines stop first so none run against the references cleared below.
        StopAllCoroutines();

        if (null != _skillControllers)
        {
            // Each skill controller is released before the list is dropped, since this module
            // created those instances in Init.
            foreach (BaseSkillController controller in _skillControllers)
                controller.ReleaseSelf();

            _skillControllers.Clear();
            _skillControllers = null;
        }

        if (null != _skillIndexList)
        {
            _skillIndexList.Clear();
            _skillIndexList = null;
        }

        if (null != _skillCoolTimes)
        {
            _skillCoolTimes.Clear();
            _skillCoolTimes = null;
        }

        _invokerTransform = null;
        _invokerController = null;
        _invokerSkillIconSet = null;
        _attackModule = null;

        _skillAniDataArray = null;

        _reservedTarget = null;
        _reservedListener = null;
    }
    //--------------------------------------------------------------------------------------------------------------------
    public void Reset()
    {
        _isNonTarget = false;
        _isReserved = false;
    }
    //--------------------------------------------------------------------------------------------------------------------
    public void Stop()
    {
        Stop(false);
    }
    //--------------------------------------------------------------------------------------------------------------------
    public void Stop(bool isForced)
    {
        // An unforced stop reaches the skills only when the caster's beforeCondition is Skill; a
        // forced stop reaches every controller regardless.
        if ((true == isForced) || (_invokerController.beforeCondition == ConditionType.Skill))
        {
            foreach (BaseSkillController controller in _skillControllers)
                controller.Stop(isForced);
        }
    }
    //--------------------------------------------------------------------------------------------------------------------
    //--------------------------------------------------------------------------------------------------------------------
    public void Init(CharacterModuleData moduleData)
    {
        // With no animation data the module stays empty: no skills are built and the icon set is
        // not initialised.
        _skillAniDataArray = moduleData.skillAnimations;
        if (null == _skillAniDataArray) return;

        List<ActiveSkillSet> skillSetDataArray = _invokerController.characterData.activeSkillSet;
        int skillSetCnt = skillSetDataArray.Count;

        // Skills whose acquiredLevel is above this level are still built, but kept locked.
        int level = _invokerController.statusData.level;
        // Number of unlocked skills placed so far, which is also the insert position for the next
        // one.
        int skillIndex = 0;

        for (int i = 0; i < skillSetCnt; i++)
        {
            //--------------------------------------------
            ActiveSkillId skillId = skillSetDataArray[i].skillId;
            // The skill id's string value is used as the Resources path of its prefab.
            string path = EnumUtil.GetStringValue(skillId);

            //--------------------------------------------
            GameObject instance = Instantiate(Resources.Load(path), _invokerTransform.position, Quaternion.identity) as GameObject;
            // Each skill is spawned at the caster's position and parented under this module.
            instance.transform.parent = transform;

            //--------------------------------------------
            BaseSkillController controller = instance.GetComponent<BaseSkillController>();

            // Every animation entry with a matching id is applied, so with several matches the
            // last one wins; with none the controller keeps its own values.
            foreach (SkillAnimationData skillAniData in _skillAniDataArray)
            {
                if (skillId == skillAniData.skillId)
                {
                    controller.effectOffsets = skillAniData.effectOffsets;
                    controller.aniDataArray = skillAniData.aniDataArray;
                }
            }

            // Runs after the animation data is assigned and before skillSpriteIndex and
            // totalCoolTime are read below.
            controller.Init(_invokerController, skillSetDataArray[i]);

            //--------------------------------------------
            if (level < skillSetDataArray[i].acquiredLevel)
            {
                // Locked skill: appended at the end and given skillSetCnt + 1 as entry number,
                // past every unlocked index.
                controller.skillEntryNumber = skillSetCnt + 1;
                _skillControllers.Add(controller);
            }
            else
            {
                // Unlocked skill: inserted after earlier unlocked ones, ahead of any locked ones
                // already appended. With three entries where only the second is locked, the first
                // goes to 0, the second is appended at 1, and the third is inserted at 1, pushing
                // the locked one to 2.
                _skillControllers.Insert(skillIndex, controller);
                controller.skillEntryNumber = skillIndex;
                skillIndex++;

                _skillIndexList.Add(controller.skillSpriteIndex);
                _skillCoolTimes.Add(controller.totalCoolTime);
            }
        }

        // Called once all skills are placed, so the icon set starts with complete lists.
        _invokerSkillIconSet.Init();
    }
    //--------------------------------------------------------------------------------------------------------------------
    public void Invoke(Transform target)
    {
        // Retries the last skill number with the listener kept by a rejected Invoke or by Reserve.
        Invoke(target, _currentSkillNumber, _reservedListener);
    }
    //--------------------------------------------------------------------------------------------------------------------
    public void Invoke(Transform target, int skillNumber, IBehaviorModuleListener listener)
    {
        // Earlier flags are cleared first; a rejected target below sets _isNonTarget again.
        _isNonTarget = false;
        _isReserved = false;

        _currentSkillNumber = skillNumber;

        SkillInvokableTarget invokableTarget = _skillControllers[skillNumber].skillData.invokableTarget;
        switch (invokableTarget)
        {
            // Untargeted skills ignore target: a Self-range one is cast on the caster, any other
            // with null.
            case SkillInvokableTarget.None:
                if(_skillControllers[skillNumber].skillData.effectiveRangeType == SkillEffectiveRangeType.Self)
                    _skillControllers[skillNumber].Invoke(_invokerTransform, listener);
                else
                    _skillControllers[skillNumber].Invoke(null, listener);
                break;
            case SkillInvokableTarget.Our:
            case SkillInvokableTarget.Enemy:
            case SkillInvokableTarget.AllCharacters:
                // The target must be non-null and on the side the skill allows, as IsValidTarget
                // checks.
                if ((null != target) && (true == IsValidTarget(target, skillNumber)))
                {
                    if (_skillControllers[skillNumber].skillData.invokableTarget == SkillInvokableTarget.Enemy)
                    {
                        // If the skill may change target and the attack module has none, the skill
                        // is given to the attack module in skill mode and the attack module is
                        // invoked with the target instead of the skill.
                        if ((true == _skillControllers[skillNumber].isAvailableToChangeTarget) && (null == _attackModule.targetTransform))
                        {
                            _attackModule.isSkillMode = true;
                            _attackModule.skillController = _skillControllers[skillNumber];
                            _attackModule.Invoke(target, listener);
                        }
                        else
                        {
                            // Otherwise the attack module is re-aimed only when its target
                            // differs, then the skill is invoked directly.
                            if (false == target.Equals(_attackModule.targetTransform))
                                _attackModule.Invoke(target, listener);

                            _skillControllers[skillNumber].Invoke(target, listener);
                        }
                    }
                    else
                    {
                        _skillControllers[skillNumber].Invoke(target, listener);
                    }
                }
                else
                {
                    // Nothing is cast; the flag and stored listener let a later one-argument
                    // Invoke retry the same skill.
                    _isNonTarget = true;
                    _reservedListener = listener;
                }
                break;
        }
    }
    //--------------------------------------------------------------------------------------------------------------------
    public void InvokeReserved()
    {
        if (true == _isReserved)
        {
            //--------------------------------------------
            Transform reservedTarget = _reservedTarget;
            int reservedSkillNumber = _reservedSkillNumber;
            IBehaviorModuleListener reservedListener = _reservedListener;

            //--------------------------------------------
            _isReserved = false;

            //--------------------------------------------
            _reservedTarget = null;
            _reservedSkillNumber = 0;
            _reservedListener = null;

            //--------------------------------------------
            Invoke(reservedTarget, reservedSkillNumber, reservedListener);
        }
    }
    //--------------------------------------------------------------------------------------------------------------------
    public void Reserve(Transform target)
    {
        // Only the target changes and _isReserved stays as it was, so InvokeReserved ignores this
        // unless the three-argument overload has run.
        _reservedTarget = target;
    }
    //--------------------------------------------------------------------------------------------------------------------
    public void Reserve(Transform target, int skillNumber)
    {
        // Also leaves _isReserved and the listener unchanged.
        _reservedTarget = target;
        _reservedSkillNumber = skillNumber;
    }
    //--------------------------------------------------------------------------------------------------------------------
    public void Reserve(Transform target, int skillNumber, IBehaviorModuleListener listener)
    {
        _isReserved = true;

        _reservedTarget = target;
        _reservedSkillNumber = skillNumber;
        _reservedListener = listener;
    }
    //--------------------------------------------------------------------------------------------------------------------
    public void CancelReserved()
    {
        // Clears both the reservation and the non-target state, dropping the listener the
        // one-argument Invoke would reuse.
        _isReserved = false;
        _isNonTarget = false;

        _reservedTarget = null;
        _reservedSkillNumber = 0;
        _reservedListener = null;
    }
    //--------------------------------------------------------------------------------------------------------------------
    //--------------------------------------------------------------------------------------------------------------------
    public bool IsValidTarget(Transform target, int skillNumber)
    {
        // Stays false for None and for any target kind not listed below.
        bool result = false;

        SkillInvokableTarget invokableTarget = _skillControllers[skillNumber].skillData.invokableTarget;
        switch (invokableTarget)
        {
            case SkillInvokableTarget.Our:
                // The target must be the transform of a character the stage manager lists as
                // friendly to the caster's force.
                CharacterBehaviorController[] ourCharacters = _invokerController.stageManager.GetFriendlyCharacterList(_invokerController.belongForceType);
                foreach (CharacterBehaviorController ourCharacter in ourCharacters)
                {
                    if (ourCharacter.selfTransform.Equals(target))
                    {
                        result = true;
                        break;
                    }
                }
                break;
            case SkillInvokableTarget.Enemy:
                // The target must be the transform of a character listed as an opponent of the
                // caster's force.
                CharacterBehaviorController[] enemyCharacters = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);
                foreach (CharacterBehaviorController enemyCharacter in enemyCharacters)
                {
                    if (enemyCharacter.selfTransform.Equals(target))
                    {
                        result = true;
                        break;
                    }
                }
                break;
            case SkillInvokableTarget.AllCharacters:
                // Any non-null transform passes, whether or not it belongs to a character.
                if (null != target)
                    result = true;
                break;
        }

        return result;
    }
    //--------------------------------------------------------------------------------------------------------------------
    public void DeactivateAuto()
    {
        foreach (BaseSkillController controller in _skillControllers)
            controller.DeactivateAuto();
    }
    //--------------------------------------------------------------------------------------------------------------------
    public void DeactivateAuto(int skillIndex)
    {
        // skillIndex is a skill number, an index into _skillControllers.
        _skillControllers[skillIndex].DeactivateAuto();
    }
    //--------------------------------------------------------------------------------------------------------------------
    public int[] GetSkillIndex()
    {
        // Returns a new array of unlocked skills' sprite indexes in skill number order;
        // GetSkillCoolTimes does the same for cool times.
        return _skillIndexList.ToArray();
    }
    //--------------------------------------------------------------------------------------------------------------------
    public float[] GetSkillCoolTimes()
    {
        return _skillCoolTimes.ToArray();
    }
}
