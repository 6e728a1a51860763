/*
 * Drives a line attack that damages and pushes back opponents in front of the invoker. Init caches
 * the skill data, builds one run effect and a reusable attacking InvokerData holding a single
 * CurrentHp entry with pushing on. Invoke pauses attack, stops movement and starts the animation
 * chain. Effect events show the run effect, and Collision events set the damage and push distance,
 * then hit available opponents inside the line box. End events play the next clip, or complete the
 * skill after the last one.
 */
using UnityEngine;

public sealed class InannaPushLineController : BaseSkillController, IAnimationModuleListener {
    /// <summary>
    /// CheckCollision multiplies this by the facing direction, so the push follows the way the
    /// invoker faces.
    /// </summary>
    private const float PUSHING_DISTANCE = 300f;

    private InannaPushLineData _skillData;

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
        _skillData = (InannaPushLineData)_skillSet.skillData;
        _skillData.invokableTarget = SkillInvokableTarget.None;
        _skillData.effectiveRangeType = SkillEffectiveRangeType.Line;
    }

    private void InitEffect() {
        _effects = new EffectExecuter[1];
        _effects[0] = new EffectExecuter(EffectId.InannaPushLineRun, 0f, 0f);
    }

    private void InitSendingData() {
        _sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);

        // Exactly one entry is added here, which is what lets SetSendingData address it as index
        // 0; its zero value is replaced at hit time.
        ConditionEffectData conditionEffect = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0f, 0f);
        _sendingData.conditionEffectList.Add(conditionEffect);

        _sendingData.pushing = true;
    }

    private void SetSendingData() {
        // Damage uses totalAtk as it is at hit time, scaled and then negated so it lowers
        // CurrentHp as a constant; totalAtk 200 and damageMultiple 1.5 give -300.
        float damage = _statusData.totalAtk;
        damage *= _skillData.damageMultiple;
        damage *= -1f;

        _sendingData.conditionEffectList[0].effectValue = damage;
        _sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;
    }

    public override void Invoke(Transform target, IBehaviorModuleListener listener) {
        _invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);

        // Set before PlayAnimation because an empty animation array sends PlayAnimation straight
        // to EndSkill, which reports to this listener.
        _behaviorListener = listener;

        _currentAnimation = 0;

        _attackModule.Pause();
        _moveModule.Stop();

        PlayAnimation();

        if (_behaviorListener != null) {
            _behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        }
    }

    private void PlayAnimation() {
        // With two clips, Invoke plays clip 0 and the first End plays clip 1; the second End finds
        // index 2 past the array and ends the skill.
        if (_currentAnimation < _aniDataArray.Length) {
            int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
            _invokerController.ChangeDirection(direction);
            _animationModule.Play(_aniDataArray[_currentAnimation], this);
            _currentAnimation++;
        } else {
            EndSkill();
        }
    }

    private void ShowEffect() {
        Vector3 effectPosition = _invokerTransform.position;
        Vector3 effectScale = _invokerTransform.localScale;
        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
        _effects[0].Show(effectPosition, effectScale, direction, _invokerRenderer.depth - 1, null);
    }

    // Hits and pushes back every enemy in the line she faces, as far as InannaAIController looks (half the screen).
    private void CheckCollision() {
        if (_skillData.flashEffect) {
            ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
        }
        if (_skillData.shakeEffect) {
            ImageEffect.instance.ScreenShaken(12f);
        }
        SetSendingData();

        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
        _sendingData.pushingDistance = PUSHING_DISTANCE * direction;

        // The line reaches the invoker's half width plus half the screen width ahead, so halfSizeX
        // 40 and halfScreenWidth 640 give 680 units.
        float lineLength = _invokerController.halfSizeX + CameraUtil.instance.halfScreenWidth;
        float halfRangeY = _skillData.effectiveRangeY;
        float startX = _invokerTransform.position.x;
        float centerY = _invokerTransform.position.y;

        CharacterBehaviorController[] targets = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);
        for (int i = 0; i < targets.Length; i++) {
            // With direction -1, an opponent 200 units to the left gets forwardX 200, and one
            // behind the invoker gets a negative value.
            float forwardX = (targets[i].selfTransform.position.x - startX) * direction;
            float distanceY = Mathf.Abs(centerY - targets[i].selfTransform.position.y);

            // Each bound widens by the opponent's own half size, so overlapping the line is
            // enough: with a 680 line and halfSizeX 30, any forwardX from -30 to 710 passes.
            if (forwardX < -targets[i].halfSizeX || forwardX > lineLength + targets[i].halfSizeX || distanceY > halfRangeY + targets[i].halfSizeY) {
                continue;
            }

            if (targets[i].IsAvailableTarget()) {
                targets[i].OnHit(_sendingData);
            }
            targets[i] = null;
        }
        targets = null;
    }

    protected override void EndSkill() {
        _currentAnimation = 0;
        _invokerController.CompleteSkill(_invokerController, skillData.skillId);

        if (_behaviorListener != null) {
            _behaviorListener.CompleteSkill(_invokerController, skillData.skillId);
        }
    }

    public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData) {
        switch (evt.eventType) {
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
}
