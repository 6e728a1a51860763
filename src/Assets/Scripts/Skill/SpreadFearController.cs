/*
 * Runs SpreadFear, which stuns the opposing side. Init builds an Attacking payload holding one
 * Stun entry that lasts stunTime, and each Collision event sends it through OnHit to every
 * opponent that is an available target. No distance check is made, so the stun reaches opponents
 * anywhere on the stage. The clip chain, facing and listener calls follow the same pattern as the
 * other skills in this folder, with the move module stopped rather than paused.
 */
using UnityEngine;

public sealed class SpreadFearController : BaseSkillController, IAnimationModuleListener
{
    #region - Private Variable -

    private SpreadFearData _skillData;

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
        _skillData = (SpreadFearData)_skillSet.skillData;

        _skillData.invokableTarget = SkillInvokableTarget.None;
        _skillData.effectiveRangeType = SkillEffectiveRangeType.Around;
    }

    private void InitEffect()
    {
        _effects = new EffectExecuter[1];
        _effects[0] = new EffectExecuter(EffectId.SpreadFearRun, 0f, 20f);
    }

    private void InitSendingData()
    {
        _sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);

        // The Stun entry changes no stat, so its StatusType is None. It lasts stunTime with a
        // value of 0, read once at Init.
        ConditionEffectData conditionData = new ConditionEffectData(ConditionEffectType.Stun, StatusType.None, _skillData.stunTime, 0f);
        _sendingData.conditionEffectList.Add(conditionData);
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
        _moveModule.Stop();

        PlayAnimation();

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
            // Before each clip, the invoker keeps its current facing, taken from the scale sign.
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

    // 영역 공격
    private void CheckCollision()
    {
        // Flash and shake fire once per Collision event, not once per stunned opponent.
        if (_skillData.flashEffect) { ImageEffect.instance.ScreenFlash(FLASH_INTENSITY); }
        if (_skillData.shakeEffect) { ImageEffect.instance.ScreenShaken(); }

        CharacterBehaviorController[] opponentList = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);
        for (int i = 0; i < opponentList.Length; ++i)
        {
            // Opponents that fail IsAvailableTarget are skipped, and no hit effect is shown on
            // those that are stunned.
            if (opponentList[i].IsAvailableTarget())
            {
                opponentList[i].OnHit(_sendingData);
            }

            opponentList[i] = null;
        }
        opponentList = null;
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
