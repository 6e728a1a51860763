/*
 * Runs an untargeted attack centered on the invoker. Invoke resets the clip index, halts attacking
 * and movement, and plays clips that keep the invoker's current facing. End events play the next
 * clip and end the skill after the last. Effect events show the sword effect at the invoker. Each
 * Collision event refreshes damage and hits every available opponent within the skill's range on
 * either side, showing a random hit effect from the attack module on each.
 */
using UnityEngine;
using EasyMotion2D;

public sealed class SpiritSwordController : BaseSkillController, IAnimationModuleListener {
    private SpiritSwordData _skillData;

    public SpiritSwordController() {}

    private void OnDestroy() {
        ReleaseSelf();
    }

    public override void ReleaseSelf() {
        base.ReleaseSelf();
        
        _skillData = null;
    }

    public override void Init(CharacterBehaviorController invokerController, ActiveSkillSet skillSet) {
        BaseInit(invokerController, skillSet);

        InitSkillData();
        InitEffect();
        InitSendingData();
    }

    private void InitSkillData() {
        _skillData = (SpiritSwordData)_skillSet.skillData;
        // No target is needed and the area surrounds the invoker, so Invoke never stores a target
        // transform.
        _skillData.invokableTarget = SkillInvokableTarget.None;
        _skillData.effectiveRangeType = SkillEffectiveRangeType.Around;
    }

    private void InitEffect() {
        _effects = new EffectExecuter[1];
        _effects[0] = new EffectExecuter(EffectId.SpiritSword, 0, -20f);
    }

    private void InitSendingData() {
        _sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);

        ConditionEffectData conditionEffectData = null;
        
        conditionEffectData = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0f, 0f);
        _sendingData.conditionEffectList.Add(conditionEffectData);

        _sendingData.damageMotion = true;
    }

    private void SetSendingData() {
        float totalDamage = _statusData.totalAtk;
        // For example, atk 150 with multiple 2 and 50 percent added power gives 150 × 2 × 1.5 =
        // 450, sent as -450.
        totalDamage *= _skillData.damageMultiple * (1f + _addedPowerPercent * 0.01f);
        totalDamage *= -1;
        _sendingData.conditionEffectList[0].effectValue = totalDamage;
        _sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;
    }

    public override void Invoke(Transform target, IBehaviorModuleListener listener) {
        _invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        _behaviorListener = listener;
        _currentAnimation = 0;

        _attackModule.Pause();
        _moveModule.Stop();

        PlayAnimation();

        if(_behaviorListener != null)
            _behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
    }

    private void PlayAnimation() {
        if(_currentAnimation < _aniDataArray.Length) {
            // Facing comes only from the current scale, since there is no target to turn toward.
            int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);

            _invokerController.ChangeDirection(direction);
            _animationModule.Play(_aniDataArray[_currentAnimation], this);
            _currentAnimation++;
        } else {
            EndSkill();
        }
    }

    protected override void EndSkill() {
        _currentAnimation = 0;

        _invokerController.CompleteSkill(_invokerController, skillData.skillId);
        
        if(_behaviorListener != null)
            _behaviorListener.CompleteSkill(_invokerController, skillData.skillId);
    }

    /// <summary>
    /// Drawn at the invoker, one depth below its renderer. Unlike the hit effects, it triggers no
    /// flash or shake.
    /// </summary>
    public void ShowEffect() {
        Vector3 position = _invokerTransform.position;
        Vector3 scale = _invokerTransform.localScale;
        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
        _effects[0].Show(position, scale, direction, _invokerRenderer.depth - 1);
    }

    private void ShowHitEffect(CharacterBehaviorController targetController) {
        Transform targetTransform = targetController.selfTransform;
        CharacterController targetCollider = targetController.selfCollider;
        SpriteRenderer targetRenderer = targetController.selfRenderer;
        
        // Random.Range with integer bounds excludes the upper one, so the index always falls
        // inside the attack module's hit effect array.
        int randomEffect = Random.Range(0, _attackModule.hitEffects.Length);
        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
        Vector3 effectPosition = targetTransform.position;

        // Lifted to the collider's center scaled by the target's height; the hit effect faces the
        // invoker's way.
        effectPosition.y += targetCollider.center.y * targetTransform.localScale.y;

        _attackModule.hitEffects[randomEffect].Show(effectPosition, direction, targetRenderer.depth - 1);
        
        if(_skillData.flashEffect) {
            ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
        }

        if(_skillData.shakeEffect) {
            ImageEffect.instance.ScreenShaken();
        }
    }

    private void CheckCollision() {
        SetSendingData();

        // The box is centered on the invoker and extends both ways. With the 200 by 60 range from
        // SpiritSwordData.Init, an opponent with half width 40 is hit up to 240 away in x and
        // within 60 plus its own half height in y.
        float checkRangeX = _skillData.effectiveRangeX;
        float checkRangeY = _skillData.effectiveRangeY;
        float myEffectPositionX = _invokerTransform.position.x;
        float myEffectPositionY = _invokerTransform.position.y;

        CharacterBehaviorController[] targetControllerList = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);
        
        for(int i = 0; i < targetControllerList.Length; i++) {
            float distanceX = Mathf.Abs(myEffectPositionX - targetControllerList[i].selfTransform.position.x);
            float distanceY = Mathf.Abs(myEffectPositionY - targetControllerList[i].selfTransform.position.y);

            if(distanceX > checkRangeX + targetControllerList[i].halfSizeX || distanceY > checkRangeY + targetControllerList[i].halfSizeY) {
                //do nothing
            } else {
                
                if(targetControllerList[i].IsAvailableTarget()) {
                    ShowHitEffect(targetControllerList[i]);
                    targetControllerList[i].OnHit(_sendingData);
                }
            }

            targetControllerList[i] = null;
        }

        targetControllerList = null;
    }

    public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData) {
        switch(evt.eventType) {
            case CherryEventType.End :
                PlayAnimation();
                break;
            // Effect events come from the clip data, so the sword effect appears wherever a clip
            // marks it, separately from the damage.
            case CherryEventType.Effect :
                ShowEffect();
                break;
            case CherryEventType.Collision:
                CheckCollision();
                break;
        }
    }
}
