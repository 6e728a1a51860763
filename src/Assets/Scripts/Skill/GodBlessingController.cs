/*
 * Runs GodBlessing with the same animation-driven clip chain as the other skills, and records an
 * achievement count on each Invoke. Its Collision event revives every character in the stage
 * manager's revival list that belongs to the Mercenary force and is not alive. Each one is placed
 * near the current camera position with a share of its max HP, and a revive effect is shown there.
 * After the list is walked, the stage manager and touch helper are notified whether or not anyone
 * was revived.
 */
using UnityEngine;

public sealed class GodBlessingController : BaseSkillController, IAnimationModuleListener
{
    #region - Private Variable -

    private GodBlessingData _skillData;

    // 부활 위치 오프셋
    private static readonly int[] REVIVE_POSITION_OFFSET_X = new int[] { 0, -150, 150 };
    // 부활 위치 오프셋
    private static readonly int REVIVE_POSITION_OFFSET_Y = -100;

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
        _skillData = (GodBlessingData)_skillSet.skillData;

        // The skill needs no target, and its effect covers all characters.
        _skillData.invokableTarget = SkillInvokableTarget.None;
        _skillData.effectiveRangeType = SkillEffectiveRangeType.All;
    }

    private void InitEffect()
    {
        // Index 0 is the cast effect on the invoker, and index 1 is the revive effect drawn at
        // each revive point.
        _effects = new EffectExecuter[2];
        _effects[0] = new EffectExecuter(EffectId.GodBlessingRun, 0f, 0f);

        _effects[1] = new EffectExecuter(EffectId.GodBlessingHit, 0f, 0f);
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

        _currentAnimation = 0;

        // 특정 모듈 정지
        _attackModule.Pause();
        _moveModule.Pause();

        PlayAnimation();

        // Achievement
        AchievementManager.instance.CheckSkillUseCount((ActiveSkillId)_skillData.skillId);

        if (_behaviorListener != null)
        {
            _behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        }
    }

    // 애니메이션 실행
    private void PlayAnimation()
    {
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
        _effects[0].Show(invokerPosition, invokerScale, direction, (_invokerRenderer.depth - 1));
    }

    // 전멸한 아군 캐릭터가 있다면 부활시켜준다
    private void CheckCollision()
    {
        if (_skillData.flashEffect) { ImageEffect.instance.ScreenFlash(FLASH_INTENSITY); }
        if (_skillData.shakeEffect) { ImageEffect.instance.ScreenShaken(); }

        // Counts only the characters actually revived, so skipped entries do not use up an offset
        // slot.
        int order = 0;
        CharacterBehaviorController[] revivalList = _invokerController.stageManager.GetRevivalList();
        for (int i = 0; i < revivalList.Length; ++i)
        {
            if (revivalList[i].belongForceType == DRBelongForceType.Mercenary && revivalList[i].IsAlive() == false)
            {
                // 부활시키기
                int healHp = (int)( revivalList[i].statusData.totalMaxHp * (_skillData.recoveryHpPercent * (float)0.01) );

                Vector3 showEffectPosition = CameraUtil.instance.currentPosition;
                showEffectPosition.x += REVIVE_POSITION_OFFSET_X[order];
                showEffectPosition.y += REVIVE_POSITION_OFFSET_Y;

                Vector3 effectScaleValue = Vector3.one;
                effectScaleValue = effectScaleValue * 0.8f;

                // Depth is derived from the revive point's height. The effect is drawn one below
                // it, at 0.8 scale, facing direction 1.
                int depth = CommonMethod.CheckDepth(showEffectPosition.y);

                _effects[1].Show(showEffectPosition, effectScaleValue, 1, (depth - 1));
                // The character is revived at the same point where its effect is shown.
                revivalList[i].Revive(showEffectPosition, healHp);
                ++order;
            }
            revivalList[i] = null;
        }
        revivalList = null;
        // This notification is sent even when no character qualified.
        _invokerController.stageManager.RevivalHandled();

        _invokerController.gameSceneManager.touchHelperSet.ResurrectionChar();
    }

    protected override void EndSkill()
    {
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
