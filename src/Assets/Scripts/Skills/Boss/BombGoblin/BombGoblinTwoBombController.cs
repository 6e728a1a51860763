/*
 * Runs a boss skill that throws bombs at random spots on screen and also sets off an explosion
 * next to the caster. Invoke freezes the caster and plays the skill's animations one after
 * another. Animation events either launch a bomb projectile or show a nearby blast. Both kinds of
 * explosion share one effect whose Collision event runs a box hit test against opponents.
 * _boomCount is shared state: it counts both bomb throws and nearby blasts, and it picks the bomb
 * arc and the hit-test center.
 */
using UnityEngine;

public sealed class BombGoblinTwoBombController : BaseSkillController, IAnimationModuleListener, IEffectListener {
    private BombGoblinTwoBombData _skillData;
    /// <summary>
    /// Counts bombs fired plus nearby blasts since Invoke. Invoke and EndSkill reset it to 0. Fire
    /// and ShowNearBoomEffect both increment it.
    /// </summary>
    private int _boomCount;
    private FireData _fireData = new FireData();
    
    private void OnDestroy() {
        ReleaseSelf();
    }

    public override void ReleaseSelf() {
        base.ReleaseSelf();

        if (_fireData != null) {
            _fireData.ReleaseSelf();
            _fireData = null;
        }
        _skillData = null;
    }

    /// <summary>
    /// BaseInit must run first because the helpers below read the fields it sets. InitFireData must
    /// come last because it links the sending data and effect built just before it.
    /// </summary>
    public override void Init(CharacterBehaviorController invokerController, ActiveSkillSet skillSet) {
        BaseInit(invokerController, skillSet);

        InitSkillData();
        InitEffect();
        InitSendingData();
        InitFireData();
    }

    private void InitSkillData() {
        _skillData = (BombGoblinTwoBombData)_skillSet.skillData;
        _skillData.invokableTarget = SkillInvokableTarget.None;
        _skillData.effectiveRangeType = SkillEffectiveRangeType.Around;
        
    }

    private void InitEffect() { 
        _effects = new EffectExecuter[1];
        // This single explosion effect is used as the projectile's hit effect and for the nearby
        // blast. Because its listener is this controller, both routes end in ReceiveEffectEvent.
        _effects[0] = new EffectExecuter(EffectId.BombExplosion, 0f, 0f);
        _effects[0].listener = this;
    }

    private void InitSendingData() {
        _sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);

        ConditionEffectData conditionEffect = null;

        // This is only a placeholder with value 0. SetSendingData fills in the real damage before
        // each throw.
        conditionEffect = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp , 0f, 0f);
        _sendingData.conditionEffectList.Add(conditionEffect);
        _sendingData.damageMotion = true;
    }

    private void InitFireData() {
        _fireData.projectileData = ProjectileDataPool.instance.GetProjectileData(ProjectileType.Bomb);
        _fireData.sendingData = _sendingData;
        _fireData.hitEffect = _effects[0];
        _fireData.isPiercing = false;
        _fireData.isBounding = true;
        _fireData.duplicationHit = false;
    }

    private void SetSendingData() {
        float atkPoint = _statusData.totalAtk;
        // Example: totalAtk 100, damageMultiple 1.5 and _addedPowerPercent 20 give 100 × 1.5 × 1.2
        // = 180. It is then negated to −180 and stored as a constant CurrentHp change.
        atkPoint *= _skillData.damageMultiple * (1 + _addedPowerPercent * 0.01f);
        atkPoint *= -1f;

        _sendingData.conditionEffectList[0].effectValue = atkPoint;
        _sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;
    }

    /// <summary>
    /// Notifies the caster's own controller first, and then the optional behavior listener, that
    /// the skill has started.
    /// </summary>
    public override void Invoke(Transform target, IBehaviorModuleListener listener) {
        _invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);

        _behaviorListener = listener;

        _currentAnimation = 0;
        _boomCount = 0;

        // Attacking is paused and movement stopped so the caster stays in place for the whole
        // animation chain.
        _attackModule.Pause();
        _moveModule.Stop();

        PlayAnimation();

        if (_behaviorListener != null) {
            _behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        }
    }

    /// <summary>
    /// Called once from Invoke and again on each animation End event. It plays the next clip and
    /// moves the index forward, so when the last clip ends the else branch finishes the skill.
    /// </summary>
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

    private void Fire() {
        _boomCount++;

        Vector3 arcData = Vector3.zero;
        // The first throw uses arc (30, 0) and the second uses (90, 60). Any later throw keeps the
        // zero vector.
        if (_boomCount == 1) {
            arcData = new Vector2(30f, 0f);        
        }else if (_boomCount == 2) {
            arcData = new Vector2(90f, 60f);        
        }

        // Damage is recomputed on every throw, so a change in the caster's attack between throws
        // affects the next bomb.
        SetSendingData();

        Vector3 randomPosition = RandomPosition();
        _fireData.SetStartPosition(_invokerTransform.position, arcData);
        _fireData.SetDestination(randomPosition, FireDestinationType.Land);
        ProjectileManager.instance.Fire(_fireData, null);
    }

    /// <summary>
    /// Draws points until one is far enough from the caster. X is drawn from the camera's x + 100
    /// up to x + 860, and Y from the field's height range. A point passes if it is more than 200
    /// away horizontally or more than 100 away vertically. Example: with the caster at x = 500, a
    /// point at x = 720 passes on X alone.
    /// </summary>
    private Vector3 RandomPosition() {
        float minDistance   = 200f;
        float minDistanceY  = 100f;
        float offset        = 100f;
        float minPositionX  = CameraUtil.instance.CurrentPositionX() + offset;
        float maxPositionX  = CameraUtil.instance.CurrentPositionX() + 960f - offset;
        float minPositionY  = Values.FIELD_HEIGHT_MIN;
        float maxPositionY  = Values.FIELD_HEIGHT_MAX;

        float posX = 0f;
        float posY = 0f;
        while (true) {
            posX = UnityEngine.Random.Range(minPositionX, maxPositionX);
            posY = UnityEngine.Random.Range(minPositionY, maxPositionY);
            float distanceX = Mathf.Abs(posX - _invokerTransform.position.x);
            float distanceY = Mathf.Abs(posY - _invokerTransform.position.y);

            if (minDistance < distanceX || minDistanceY < distanceY) {
                break;
            }
        }
        return new Vector3(posX, posY, 0f);
    }

    /// <summary>
    /// Puts the blast 50 units ahead of the caster, in the direction it faces, and 50 units up. It
    /// draws the blast one depth step behind the caster's renderer.
    /// </summary>
    private void ShowNearBoomEffect() {
        _boomCount++;

        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
        Vector3 effectPosition = _invokerTransform.position;
        effectPosition.x += direction * 50;
        effectPosition.y += 50f;
        _effects[0].Show(effectPosition, direction, _invokerRenderer.depth - 1, this);
    }

    /// <summary>
    /// Hits every opponent whose box overlaps the range box centered on the explosion. The test
    /// passes when |dx| ≤ effectiveRangeX + target.halfSizeX and |dy| ≤ effectiveRangeY +
    /// target.halfSizeY. Example: a range of 170 and a target halfSizeX of 30 allow dx up to 200.
    /// </summary>
    private void CheckCollision(Vector3 position) {
        float halfRangeX = _skillData.effectiveRangeX;
        float halfRangeY = _skillData.effectiveRangeY;
        float rangeCenterX = position.x;
        float rangeCenterY = position.y;
        // When the count is 3, the vertical center is taken from the caster's y rather than from
        // the effect's position.
        if (_boomCount == 3) {
            rangeCenterY = _invokerTransform.position.y;
        }

        CharacterBehaviorController[] targets = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);
        for (int i = 0; i < targets.Length; i++) {
            float distanceX = Mathf.Abs(rangeCenterX - targets[i].selfTransform.position.x);
            float distanceY = Mathf.Abs(rangeCenterY - targets[i].selfTransform.position.y);

            if (distanceX > halfRangeX + targets[i].halfSizeX || distanceY > halfRangeY + targets[i].halfSizeY) {
                continue;
            }

            // A target that overlaps but is not currently available is skipped and gets no damage.
            if (targets[i].IsAvailableTarget()) {
                targets[i].OnHit(_sendingData);
            }
            targets[i] = null;
        }
        targets = null;
    }

    /// <summary>
    /// Resets both counters so the next Invoke starts clean, then reports completion to the caster
    /// and to the listener.
    /// </summary>
    protected override void EndSkill() {
        _boomCount = 0;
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
            case CherryEventType.Fire:
                Fire();
                break;
            case CherryEventType.Effect:
                ShowNearBoomEffect();
                break;
        }
    }

    /// <summary>
    /// Only Collision is handled. It arrives from both the bomb's hit effect and the nearby blast,
    /// and passes the effect channel's current position.
    /// </summary>
    public void ReceiveEffectEvent(CherryAnimationEvent evt, EffectChannelController channel, Transform parent) {
        switch (evt.eventType) {
            case CherryEventType.Collision:
                CheckCollision(channel.selfTransform.position);
                break;
        }
    }
}
