/*
 * Runs a self-targeted attack buff for the boss. Init caches the skill data, prepares one visual
 * effect and builds a reusable support payload, and Invoke pauses attacking and moving and starts
 * the first animation clip. From then on animation events drive the skill: each End event advances
 * to the next clip, and once the clips run out EndSkill reports completion. An Effect event shows
 * the effect, fires the optional screen flash and shake, writes the buff value into the payload
 * and applies it to the invoker itself through OnHit.
 */
using UnityEngine;

public sealed class TrollHeroBuffController : BaseSkillController, IAnimationModuleListener
{
    #region Field
    /// <summary>
    /// Cast from the skill set's data in InitSkillData; its power-up percent, duration and colour
    /// all feed the payload.
    /// </summary>
    TrollHeroBuffData _skillData;
    #endregion


    #region Constructor
    public TrollHeroBuffController()
    {

    }
    #endregion


    #region Destructor
    private void OnDestroy()
    {
        ReleaseSelf();
    }

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();

        _skillData = null;
    }
    #endregion


    #region Init Method
    public override void Init(CharacterBehaviorController invokerController, ActiveSkillSet skillSet)
    {
        // InitSkillData must run before InitSendingData, because the payload reads the duration
        // and colour from _skillData.
        this.BaseInit(invokerController, skillSet);
        this.InitSkillData();
        this.InitEffect();
        this.InitSendingData();
    }

    private void InitSkillData()
    {
        _skillData = (TrollHeroBuffData)_skillSet.skillData;

        // Marks the skill as needing no target and affecting only the invoker. This writes into
        // the data object held by the skill set, not into a copy.
        _skillData.invokableTarget = SkillInvokableTarget.None;
        _skillData.effectiveRangeType = SkillEffectiveRangeType.Self;
    }

    private void InitEffect()
    {
        _effects = new EffectExecuter[1];
        _effects[0] = new EffectExecuter(EffectId.BossBuffRunEffect, 0.0f, 100.0f);
    }

    private void InitSendingData()
    {
        // Built once with a single condition entry. SetSendingData writes into index 0, so that
        // entry must stay first.
        _sendingData = new InvokerData(_invokerController, InvokerDataType.Support);

        ConditionEffectData conditionEffectData = null;

        conditionEffectData = new ConditionEffectData(ConditionEffectType.Status, StatusType.Attack, _skillData.continuanceTime);
        ColorEffectData colorEffectData = new ColorEffectData(_skillData.changingColor, SpriteRenderModeType.Brightness);
        conditionEffectData.colorData = colorEffectData;
        _sendingData.conditionEffectList.Add(conditionEffectData);
    }
    #endregion

    #region Skill Methods
    private void SetSendingData()
    {
        // The buff value is sent as a percentage. For example, a powerUpPercent of 20 goes out as
        // 20 with ApplicationValueType.Percent.
        float upPercent = _skillData.powerUpPercent;

        _sendingData.conditionEffectList[0].effectValue = upPercent;
        _sendingData.conditionEffectList[0].valueType = ApplicationValueType.Percent;

        _sendingData.isforced = true;
    }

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
        // Each call plays the clip at the current index and then advances it. Once every clip has
        // played, the next call ends the skill, so an empty clip array ends it at once inside
        // Invoke.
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

    private void ShowEffect()
    {
        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
        Vector3 position = _invokerTransform.position;
        // Drawn at the invoker's position and facing, one depth step behind the invoker's
        // renderer.
        _effects[0].Show(position, direction, _invokerRenderer.depth - 1);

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

        // The payload is refreshed right before delivery and sent to the invoker itself, so the
        // boss raises its own attack.
        this.SetSendingData();
        _invokerController.OnHit(_sendingData);
    }

    protected override void EndSkill()
    {
        // Reset so that a later Invoke starts the sequence over.
        _currentAnimation = 0;

        _invokerController.CompleteSkill(_invokerController,skillData.skillId);

        //Call Listener
        if (_behaviorListener != null)
        {
            _behaviorListener.CompleteSkill(_invokerController, skillData.skillId);
        }
    }
    #endregion


    #region Interface Method - IAnimationModuleListener
    public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
    {
        // End events chain the clips. Effect events carry the buff, so it is applied once for each
        // Effect event placed in the clips.
        switch (evt.eventType)
        {
            case CherryEventType.End:
                this.PlayAnimation();
                break;

            case CherryEventType.Effect:
                this.ShowEffect();
                break;

            default:
                break;
        }
    }
    #endregion
}
