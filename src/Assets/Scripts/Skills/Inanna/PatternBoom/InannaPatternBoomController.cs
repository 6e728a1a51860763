/*
 * A skill that bursts over the visible field in two alternating checkerboard rounds. Init divides
 * the screen into 4 by 2 cells; Invoke pauses attack and movement and plays the skill's clips in
 * turn, each End event starting the next. An Effect event starts a coroutine that, every 0.5
 * seconds, flashes or shakes as the skill data asks, shows the effect at the centre of each cell
 * of that round and hits every opponent standing in those cells.
 */
using System.Collections;
using UnityEngine;

public sealed class InannaPatternBoomController : BaseSkillController, IAnimationModuleListener {
    private const int AREA_DIVIDING_COUNT_X = 4;
    private const int AREA_DIVIDING_COUNT_Y = 2;
    private const int AREA_INNER_OFFSET_X = 50;
    private const int AREA_INNER_OFFSET_Y = 30;
    /// <summary>
    /// Number of rounds, and also the modulus that splits the cells between them.
    /// </summary>
    private const int PATTERN_COUNT = 2;
    private const float PATTERN_INTERVAL_TIME = 0.5f;

    private InannaPatternBoomData _skillData;
    /// <summary>
    /// Cell bounds whose x is offset by the camera position at cast time, while y is used as it is.
    /// </summary>
    private DividedAreaCoordinate[] _dividedAreas;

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
    }

    public override void Init(CharacterBehaviorController invokerController, ActiveSkillSet skillSet) {
        BaseInit(invokerController, skillSet);

        InitSkillData();
        InitEffect();
        InitSendingData();
    }

    private void InitSkillData() {
        _skillData = (InannaPatternBoomData)_skillSet.skillData;
        _skillData.invokableTarget = SkillInvokableTarget.None;
        _skillData.effectiveRangeType = SkillEffectiveRangeType.All;

        _dividedAreas = CommonMethod.GetDividedAreas(AREA_DIVIDING_COUNT_X, AREA_DIVIDING_COUNT_Y, AREA_INNER_OFFSET_X, AREA_INNER_OFFSET_Y);
    }

    private void InitEffect() {
        _effects = new EffectExecuter[1];
        _effects[0] = new EffectExecuter(EffectId.InannaPatternBoomRun, 0f, 0f);
    }

    private void InitSendingData() {
        _sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);

        ConditionEffectData conditionEffect = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0f, 0f);
        _sendingData.conditionEffectList.Add(conditionEffect);

        _sendingData.damageMotion = true;
    }

    private void SetSendingData() {
        // Damage is attack times multiplier, negated: total attack 200 with multiplier 1.5 sends
        // -300.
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

        PlayAnimation();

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
            EndSkill();
        }
    }

    // The screen's field is cut into a checkerboard; its cells of one colour burst, then those of the other.
    private IEnumerator ShowPatternBoom() {
        // Read once, so both rounds stay where the screen was when the burst began, even if the
        // camera moves.
        float currentCameraPositionX = CameraUtil.instance.CurrentPositionX();
        SetSendingData();
        // Starting from the invoker's position keeps its z; x and y are overwritten for each cell.
        Vector3 effectPosition = _invokerTransform.position;
        for (int pattern = 0; pattern < PATTERN_COUNT; pattern++) {
            if (_skillData.flashEffect) {
                ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
            }
            if (_skillData.shakeEffect) {
                ImageEffect.instance.ScreenShaken(12f);
            }
            for (int i = 0; i < _dividedAreas.Length; i++) {
                // The round of cell i is (i / 2 + i % 2) % 2: with 8 cells, i = 0, 3, 4, 7 burst
                // in the first round and 1, 2, 5, 6 in the second.
                if ((i / AREA_DIVIDING_COUNT_Y + i % AREA_DIVIDING_COUNT_Y) % PATTERN_COUNT != pattern) {
                    continue;
                }
                DividedAreaCoordinate area = _dividedAreas[i];
                effectPosition.x = (area.left + area.right) * 0.5f + currentCameraPositionX;
                effectPosition.y = (area.down + area.up) * 0.5f;

                // Depth and scale are derived from the cell's y; the effect is drawn one depth
                // below that, with direction 1 and no listener.
                int depth = CommonMethod.CheckDepth(effectPosition.y);
                _effects[0].Show(effectPosition, CommonMethod.CheckScale(effectPosition.y), 1, depth - 1, null);

                // The hit box is the whole cell: half its width and height around its centre.
                CheckCollision(effectPosition, (area.right - area.left) * 0.5f, (area.up - area.down) * 0.5f);
            }
            // The wait also follows the last round, so the coroutine ends 0.5 s after the second
            // burst.
            yield return new WaitForSeconds(PATTERN_INTERVAL_TIME);
        }
    }

    private void CheckCollision(Vector3 effectPosition, float halfRangeX, float halfRangeY) {
        float rangeCenterX = effectPosition.x;
        float rangeCenterY = effectPosition.y;

        CharacterBehaviorController[] targets = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);
        for (int i = 0; i < targets.Length; i++) {
            float distanceX = Mathf.Abs(rangeCenterX - targets[i].selfTransform.position.x);
            float distanceY = Mathf.Abs(rangeCenterY - targets[i].selfTransform.position.y);

            // Only the target's centre is tested, without its half size, so it must stand inside
            // the cell.
            if (distanceX > halfRangeX || distanceY > halfRangeY) {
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
                // Runs alongside the clip chain; each Effect event starts its own two-round burst.
                StartCoroutine(ShowPatternBoom());
                break;
        }
    }
}
