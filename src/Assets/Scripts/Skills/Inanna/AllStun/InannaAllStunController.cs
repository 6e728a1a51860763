/*
 * Runs a skill where the caster teleports to the middle of the camera view, plays its animations,
 * and spreads a run of stunning blasts across the screen before teleporting back. The move
 * module's CompleteMove callback drives the order: the first teleport starts the animations, and
 * the return teleport ends the skill. _isTargetPosition tells these two arrivals apart. An
 * animation Effect event shows a start effect. That effect's Fire event starts a coroutine that
 * places one run effect in each screen area, half a second apart. Each run effect's Collision
 * event damages and stuns opponents inside a box around it.
 */
using System.Collections;
using UnityEngine;

public sealed class InannaAllStunController : BaseSkillController, IAnimationModuleListener, IBehaviorModuleListener, IEffectListener {
    /// <summary>
    /// The screen is split into a 3 by 3 grid, and points inside each cell are kept 50 units in
    /// from the sides and 30 units from the top and bottom.
    /// </summary>
    private const int AREA_DIVIDING_COUNT_X = 3;
    private const int AREA_DIVIDING_COUNT_Y = 3;
    private const int AREA_INNER_OFFSET_X = 50;
    private const int AREA_INNER_OFFSET_Y = 30;

    private InannaAllStunData _skillData;
    private DividedAreaCoordinate[] _dividedAreas;
    private int[] _areaNumbers;

    /// <summary>
    /// _displayEffectCount sets how often a collision flashes the screen, and _currentEffectCount
    /// counts collisions. With the value 1 set in InitEffect, every collision flashes.
    /// </summary>
    private int _displayEffectCount;
    private int _currentEffectCount;

    private Vector3 _originalPosition;
    /// <summary>
    /// True while heading to or standing at the center spot. Set false just before the return
    /// teleport so the next CompleteMove ends the skill.
    /// </summary>
    private bool _isTargetPosition;

    private void OnDestroy() {
        ReleaseSelf();
    }

    public override void ReleaseSelf() {
        base.ReleaseSelf();
        _skillData = null;
        if (_dividedAreas != null) {
            for (int i = 0; i < _dividedAreas.Length; i++) {
                _dividedAreas[i] = null;
            }
            _dividedAreas = null;
        }
        _areaNumbers = null;
    }

    public override void Init(CharacterBehaviorController invokerController, ActiveSkillSet skillSet) {
        BaseInit(invokerController, skillSet);
        
        InitSkillData();
        InitEffect();
        InitSendingData();
    }

    private void InitSkillData() {
        _skillData = (InannaAllStunData)_skillSet.skillData;
        _skillData.invokableTarget = SkillInvokableTarget.None;
        _skillData.effectiveRangeType = SkillEffectiveRangeType.Around;

        // _areaNumbers has one slot per area. ShowRunEffect fills it again on each run and uses it
        // as a pool to draw from without repeats.
        _dividedAreas = CommonMethod.GetDividedAreas(AREA_DIVIDING_COUNT_X, AREA_DIVIDING_COUNT_Y, AREA_INNER_OFFSET_X, AREA_INNER_OFFSET_Y);
        _areaNumbers = new int[_dividedAreas.Length];
    }

    private void InitEffect() {
        _effects = new EffectExecuter[2];
        _effects[0] = new EffectExecuter(EffectId.InannaAllStunStart, 0f, 0f);
        _effects[1] = new EffectExecuter(EffectId.InannaAllStunRun, 0f, 0f);
        _displayEffectCount = 1;
    }

    private void InitSendingData() {
        _sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);

        ConditionEffectData conditionEffect = null;

        conditionEffect = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0f, 0f);
        _sendingData.conditionEffectList.Add(conditionEffect);

        // The stun entry's duration comes from the skill data. Its value is 0 and is never changed
        // here, unlike the damage entry at index 0.
        conditionEffect = new ConditionEffectData(ConditionEffectType.Stun, StatusType.None, _skillData.stunTime, 0f);
        _sendingData.conditionEffectList.Add(conditionEffect);       
    }

    /// <summary>
    /// Only index 0, the HP entry, is rewritten. Example: totalAtk 200 and damageMultiple 0.8 give
    /// 160, stored as a constant −160.
    /// </summary>
    private void SetSendingData() {
        float damage = _statusData.totalAtk;
        damage *= _skillData.damageMultiple;
        damage *= -1f;

        _sendingData.conditionEffectList[0].effectValue = damage;
        _sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;
    }

    public override void Invoke(Transform target, IBehaviorModuleListener listener) {
        _invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);

        _behaviorListener = listener;

        _currentAnimation = 0;

        _attackModule.Pause();
        _moveModule.Stop();

         // The flag must be set before Teleport, because CompleteMove may read it as soon as the
         // move finishes.
         _isTargetPosition = true;
        _originalPosition = _invokerController.selfTransform.position;
        Vector3 targetPosition = CameraUtil.instance.currentPosition;
        // The target keeps the camera's x and z but uses the vertical midpoint of the field.
        // Example: a height range of 0 to 200 gives y = 100.
        targetPosition.y = (Values.FIELD_HEIGHT_MAX - Values.FIELD_HEIGHT_MIN) * 0.5f + Values.FIELD_HEIGHT_MIN;
        _moveModule.Teleport(targetPosition, this);

        if (_behaviorListener != null) {
            _behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        }
    }

    private void PlayAnimation() {
        if (_currentAnimation < _aniDataArray.Length) {
            int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
            _invokerController.ChangeDirection(direction);
            _animationModule.Play(_aniDataArray[_currentAnimation], this);
            _currentAnimation++;

        } else {
            // After the last clip the caster returns to the spot saved in Invoke instead of ending
            // at once. EndSkill then runs from CompleteMove when that move finishes.
            _isTargetPosition = false;
            _moveModule.Teleport(_originalPosition, this);
        }
    }

    /// <summary>
    /// Resets the animation index, the collision counter and the position flag, then reports
    /// completion to the caster and the listener.
    /// </summary>
    protected override void EndSkill() {
        _currentAnimation = 0;
        _currentEffectCount = 0;
        _isTargetPosition = false;
        _invokerController.CompleteSkill(_invokerController, skillData.skillId);

        if (_behaviorListener != null) {
            _behaviorListener.CompleteSkill(_invokerController, skillData.skillId);
        }
    }

    private void ShowStartEffect() {
        Vector3 effectPosition = _invokerTransform.position;
        Vector3 effectScale = _invokerTransform.localScale;
        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
        _effects[0].Show(effectPosition, effectScale, direction, _invokerRenderer.depth - 1, this);
    }

    /// <summary>
    /// Runs as a coroutine, so later blasts appear even while animations keep playing.
    /// </summary>
    private IEnumerator ShowRunEffect() {
        // The camera x is read once, so every blast in this run is placed against the view as it
        // was at the start.
        float currentCameraPositionX = CameraUtil.instance.CurrentPositionX();
        SetSendingData();
        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
        Vector3 effectPosition = _invokerTransform.position;
        int size = _areaNumbers.Length;
        for (int i = 0; i < size; i++) {
            _areaNumbers[i] = i;
        }
        // A swap-remove draw. A slot is picked among the ones still unused, then filled with the
        // last unused number, and the range shrinks by one. So each area number is used exactly
        // once per run, in random order.
        int indexMax = size - 1;
        for (int i = 0; i < size; i++) {
            int areaIndex = UnityEngine.Random.Range(0, indexMax);
            int areaNumber = _areaNumbers[areaIndex];
            // Area coordinates are relative to the camera in x, so the camera offset is added. Y
            // is used as it is.
            effectPosition.x = _dividedAreas[areaNumber].GetRandomX() + currentCameraPositionX;
            effectPosition.y = _dividedAreas[areaNumber].GetRandomY();
            _areaNumbers[areaIndex] = _areaNumbers[indexMax];
            indexMax--;

            // Depth comes from the blast's y, so blasts lower on the field draw in front of ones
            // higher up.
            int depth = CommonMethod.CheckDepth(effectPosition.y);
            _effects[1].Show(effectPosition, direction, depth - 1, this);

            // With 9 areas, the run spreads over about 4.5 seconds.
            yield return new WaitForSeconds(0.5f);
        }
    }

    private void CheckCollision(Vector3 effectPosition) {
        // The flash is gated by the counter, while shake, if enabled, happens on every collision.
        if (_skillData.flashEffect && _currentEffectCount % _displayEffectCount == 0) {
            ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
        }
        if (_skillData.shakeEffect) {
            ImageEffect.instance.ScreenShaken(12f);
        }
        _currentEffectCount++;

        // This uses the same box-overlap test as the other skills: |dx| ≤ 90 + target.halfSizeX
        // and |dy| ≤ 40 + target.halfSizeY with the default ranges. It is centered on the position
        // carried by the event.
        float halfRangeX = _skillData.effectiveRangeX;
        float halfRangeY = _skillData.effectiveRangeY;
        float rangeCenterX = effectPosition.x;
        float rangeCenterY = effectPosition.y;

        CharacterBehaviorController[] targets = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);
        for (int i = 0; i < targets.Length; i++) {
            float distanceX = Mathf.Abs(rangeCenterX - targets[i].selfTransform.position.x);
            float distanceY = Mathf.Abs(rangeCenterY - targets[i].selfTransform.position.y);

            if (distanceX > halfRangeX + targets[i].halfSizeX || distanceY > halfRangeY + targets[i].halfSizeY) {
                continue;
            }

            if (targets[i].IsAvailableTarget()) {
                targets[i].OnHit(_sendingData);
            }
            targets[i] = null;
        }
        targets = null;
    }

    public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData) {
        switch (evt.eventType) {
            case CherryEventType.End:
                PlayAnimation();
                break;
            case CherryEventType.Effect:
                ShowStartEffect();
                break;
        }
    }

    /// <summary>
    /// Fire comes from the start effect and begins the run of blasts. Collision comes from each run
    /// effect.
    /// </summary>
    public void ReceiveEffectEvent(CherryAnimationEvent evt, EffectChannelController channel, Transform parent) {
        switch (evt.eventType) {
            case CherryEventType.Collision:
                CheckCollision(evt.position);
                break;
            case CherryEventType.Fire:
                StartCoroutine(ShowRunEffect());
                break;
        }
    }

    #region IBehaviorModuleListener interface
    /// <summary>
    /// Called for both teleports, and _isTargetPosition decides which one has just finished.
    /// </summary>
    public void CompleteMove(CharacterBehaviorController moverController) {
        if (_isTargetPosition) {
            PlayAnimation();
        } else {
            EndSkill();
        }
    }

    /// <summary>
    /// A cancelled move is treated like a finished one, so the skill still moves on to animating or
    /// ending rather than stalling.
    /// </summary>
    public void CancelBehavior(CharacterBehaviorController invokerController, ConditionType condition) {
        switch (condition) {
            case ConditionType.Moving:
                CompleteMove(invokerController);
                break;
        }
    }

    public void CompleteOneAttack(CharacterBehaviorController invokerController) {}
    public void OnOneAttaking(CharacterBehaviorController invokerController) {}
    public void CompleteHit(CharacterBehaviorController hittedController) {}
    public void CompleteAppear(CharacterBehaviorController selfController) {}
    public void CompleteSkill(CharacterBehaviorController invokerController, SkillId skillId) {}
    public void StartSkill(CharacterBehaviorController invokerController, SkillId skillId, int skillEntryNumber, bool isUnbeatable) {}
    public void ChangeCondition(ConditionType condition) {}
    #endregion
}
