/*
 * Runs the AreaZero active skill. Invoke pauses the invoker's attack and move modules and plays
 * each clip in _aniDataArray in turn, and the animation module calls ReceiveAnimationEvent back
 * for each event. An End event starts the next clip or finishes the skill, an Effect event draws
 * the run effect on the invoker, and a Collision event resets the cool time of every friendly
 * character that is an available target. StartSkill and CompleteSkill are reported both to the
 * invoker and to the behavior listener when one was given.
 */
using UnityEngine;

public sealed class AreaZeroController : BaseSkillController, IAnimationModuleListener
{
    #region - Private Variable -

    private AreaZeroData _skillData;

    #endregion

    #region - Public Function -

    void OnDestroy()
    {
        ReleaseSelf();
    }

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();

        _skillData = null;
    }

    /// <summary>
    /// BaseInit receives the invoker and skill set that the later steps read through
    /// _invokerController and _skillSet, so it must run first, and InitSkillData must run before
    /// anything that reads _skillData.
    /// </summary>
    public override void Init(CharacterBehaviorController invokerController, ActiveSkillSet skillSet)
    {
        BaseInit(invokerController, skillSet);

        InitSkillData();
        InitEffect();
        InitSendingData();
    }

    #endregion

    #region - Initialize Skill -

    private void InitSkillData()
    {
        // The cast throws if the skill set holds another data type.
        _skillData = (AreaZeroData)_skillSet.skillData;

        // These targeting fields are written on the data object itself, not on a copy in this
        // controller.
        _skillData.invokableTarget = SkillInvokableTarget.None;
        _skillData.effectiveRangeType = SkillEffectiveRangeType.All;
    }

    private void InitEffect()
    {
        // Index 0 is the cast effect drawn by ShowEffect, and index 1 is the per-target effect
        // drawn by ShowHitEffect.
        _effects = new EffectExecuter[2];
        _effects[0] = new EffectExecuter(EffectId.AreaZeroRun, 0f, 0f);

        _effects[1] = new EffectExecuter(EffectId.AreaZeroHit, 0f, 0f);
    }

    private void InitSendingData()
    {
    }

    #endregion

    #region - Logic Function -

    // 스킬을 발동한다.
    public override void Invoke(Transform target, IBehaviorModuleListener listener)
    {
        _invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        _behaviorListener = listener;

        // Resetting to 0 lets the same controller be invoked again after EndSkill.
        _currentAnimation = 0;

        // 특정 모듈 정지
        _attackModule.Pause();
        _moveModule.Pause();

        PlayAnimation();

        if (_behaviorListener != null)
        {
            _behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        }
    }

    // 애니메이션 실행
    private void PlayAnimation()
    {
        // Example with 3 clips: the End events of clips 0 and 1 start clips 1 and 2, and the End
        // of clip 2 finds _currentAnimation at 3 and ends the skill. An empty array ends the skill
        // at once, inside Invoke.
        if (_currentAnimation < _aniDataArray.Length)
        {
            int characterDirection = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
            _invokerController.ChangeDirection(characterDirection);
            _animationModule.Play(_aniDataArray[_currentAnimation], this);
            ++_currentAnimation;
        }
        else
        {
            EndSkill();
        }
    }

    // 이펙트 보여주기
    private void ShowEffect()
    {
        Vector3 invokerPosition = _invokerTransform.position;
        Vector3 invokerScale = _invokerTransform.localScale;
        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
        // The effect is drawn one depth below the invoker's renderer.
        _effects[0].Show(invokerPosition, invokerScale, direction, (_invokerRenderer.depth - 1));
    }

    private void ShowHitEffect(CharacterBehaviorController targetController)
    {
        _effects[1].Show(Vector3.zero, targetController.selfTransform);
    }

    // 아군 스킬 쿨타임 초기화
    private void CheckCollision()
    {
        // Flash and shake fire once per Collision event, before any target is touched.
        if (_skillData.flashEffect) { ImageEffect.instance.ScreenFlash(FLASH_INTENSITY); }
        if (_skillData.shakeEffect) { ImageEffect.instance.ScreenShaken(); }

        CharacterBehaviorController[] friendlyList = _invokerController.stageManager.GetFriendlyCharacterList(_invokerController.belongForceType);
        for (int i = 0; i < friendlyList.Length; ++i)
        {
            // Characters that fail IsAvailableTarget get neither the hit effect nor the cool time
            // reset.
            if (friendlyList[i].IsAvailableTarget())
            {
                ShowHitEffect(friendlyList[i]);
                friendlyList[i].skillModule.skillIconSet.ResetCoolTime(false);
            }
            friendlyList[i] = null;
        }
        friendlyList = null;
    }

    protected override void EndSkill()
    {
        // Resetting here keeps the next Invoke starting from the first clip.
        _currentAnimation = 0;
        _invokerController.CompleteSkill(_invokerController, skillData.skillId);
        if (_behaviorListener != null) { _behaviorListener.CompleteSkill(_invokerController, _skillData.skillId); }
    }

    #endregion

    #region - Animation Module Callback Function -

    public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
    {
        switch (evt.eventType)
        {
            case CherryEventType.End:
                PlayAnimation();
                break;
            case CherryEventType.Effect:
                ShowEffect();
                break;
            case CherryEventType.Collision:
                CheckCollision();
                break;
        }
    }

    #endregion
}
