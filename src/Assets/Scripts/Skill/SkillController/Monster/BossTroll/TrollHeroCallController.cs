/*
 * Lets the troll boss summon reinforcements. Init turns the configured monster list into one spawn
 * phase per entry, each on the enemy side with no delay. Invoke pauses attacking and moving and
 * plays the clips in order, with each End event advancing to the next clip until EndSkill reports
 * completion. On each Effect event the optional flash and shake fire, and CallMonsters gives every
 * phase a fresh random position and hands the whole array to the stage manager to spawn.
 */
using UnityEngine;

public sealed class TrollHeroCallController : BaseSkillController, IAnimationModuleListener
{
    #region Field
    TrollHeroCallData _skillData;
    /// <summary>
    /// One reusable Phase per entry in _skillData.monsters, in the same order. The array is built
    /// once in InitSkillData and re-positioned on every summon.
    /// </summary>
    Phase[] _monsterCallData;
    #endregion


    #region Constructor
    public TrollHeroCallController()
    {

    }
    #endregion


    #region Destructor
    private void OnDestroy()
    {
        ReleaseSelf();
    }
    
	public override void ReleaseSelf ()
	{
        base.ReleaseSelf();

        // Guarded because ReleaseSelf also runs from OnDestroy, and the array exists only after
        // Init.
        if (_monsterCallData != null)
        {
            for (int i = 0; i < _monsterCallData.Length; i++)
            {
                _monsterCallData[i] = null;
            }

            _monsterCallData = null;
        }

        _skillData = null;
    }
    #endregion


    #region Init Method
    public override void Init(CharacterBehaviorController invokerController, ActiveSkillSet skillSet)
    {
        this.BaseInit(invokerController, skillSet);
        this.InitSkillData();
    }

    private void InitSkillData()
    {
        _skillData = (TrollHeroCallData)_skillSet.skillData;

        _skillData.invokableTarget = SkillInvokableTarget.None;
        _skillData.effectiveRangeType = SkillEffectiveRangeType.Self;

        // Sized from the data's monster list, so that list must be assigned. An empty list
        // produces an empty spawn request.
        _monsterCallData = new Phase[_skillData.monsters.Length];
        for (int i = 0; i < _monsterCallData.Length; i++)
        {
            _monsterCallData[i] = new Phase();
            _monsterCallData[i]._forceType = DRBelongForceType.Enemy;
            _monsterCallData[i]._phaseDelay = 0;
            _monsterCallData[i]._characterType = _skillData.monsters[i];
        }
    }
    #endregion

    #region Skill Method
    public override void Invoke(Transform target, IBehaviorModuleListener listener)
    {
        _invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);

        //Skill Behavior Start
        _behaviorListener = listener;
        // Reset so that every invoke starts again from the first clip.
        _currentAnimation = 0;

        //Ready Invoking
        _attackModule.Pause();
        _moveModule.Pause();

        this.PlayAnimation();

        //Call Listener
        if (_behaviorListener != null)
        {
            _behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        }
    }

    private void PlayAnimation()
    {
        // An empty clip array ends the skill immediately.
        if (_currentAnimation < _aniDataArray.Length)
        {
            _animationModule.Play(_aniDataArray[_currentAnimation], this);

            _currentAnimation++;
        }
        else
        {
            this.EndSkill();
        }
    }

    protected override void EndSkill()
    {
        _currentAnimation = 0;

        _invokerController.CompleteSkill(_invokerController,skillData.skillId);

        //Call Listener
        if (_behaviorListener != null)
        {
            _behaviorListener.CompleteSkill(_invokerController, skillData.skillId);
        }
    }

    private void CallMonsters()
    {
        foreach (Phase data in _monsterCallData)
        {
            // Unity's integer Random.Range excludes its upper bound, so each phase gets a value
            // from -1 to 4 inclusive, cast directly to TopMiddleBottom. Each phase is rolled
            // independently, so several monsters can land on the same position.
            int newPosition = Random.Range(-1, 5);
            data._position = (TopMiddleBottom)newPosition;
        }

        // The same Phase objects are passed on every summon; only their positions change between
        // casts.
        _invokerController.stageManager.SpawnEnemy(_monsterCallData);
    }
    #endregion


    #region Interface Method - IAnimationModuleListener
    public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
    {
        switch (evt.eventType)
        {
            case CherryEventType.End:
                this.PlayAnimation();
                break;

            // Each Effect event in the clips triggers one full summon wave, flash and shake
            // included.
            case CherryEventType.Effect:
                //Flash Effect
                if(_skillData.flashEffect)
                {
                    ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
                }

                //Shake Effect
                if(_skillData.shakeEffect)
                {
                    ImageEffect.instance.ScreenShaken(12f);
                }

                this.CallMonsters();
                break;

            default:
                break;
        }
    }
    #endregion
}
