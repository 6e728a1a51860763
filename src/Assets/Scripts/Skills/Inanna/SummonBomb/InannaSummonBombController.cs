/*
 * Launches one projectile at every available opponent at once, each starting from a fixed offset
 * from the invoker. Init must run its steps in order. Skill data comes first, since the sending
 * data copies its flash and shake flags. Next come the hit effect and the sending data, and
 * InitFireData then wires both into one shared FireData. Invoke pauses attack, stops movement and
 * starts the animation chain. A Fire event sets the damage and launches the non-piercing
 * projectiles, and End events advance the clips until the skill completes.
 */
using UnityEngine;

public sealed class InannaSummonBombController : BaseSkillController, IAnimationModuleListener {
    /// <summary>
    /// Static, so every instance shares this launch offset, and it is passed unchanged for every
    /// projectile.
    /// </summary>
    private static Vector2 _startPositionOffset = new Vector2(60f, 150f);

    private InannaSummonBombData _skillData;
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

    public override void Init(CharacterBehaviorController invokerController, ActiveSkillSet skillSet) {
        BaseInit(invokerController, skillSet);

        InitSkillData();
        InitEffect();
        InitSendingData();
        InitFireData();
    }

    private void InitSkillData() {
        _skillData = (InannaSummonBombData)_skillSet.skillData;
        _skillData.invokableTarget = SkillInvokableTarget.None;
        _skillData.effectiveRangeType = SkillEffectiveRangeType.All;
    }

    private void InitEffect() {
        _effects = new EffectExecuter[1];
        _effects[0] = new EffectExecuter(EffectId.InannaSummonBombHit, 0f, 0f);
    }

    private void InitSendingData() {
        _sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);

        ConditionEffectData conditionEffect = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0f, 0f);
        _sendingData.conditionEffectList.Add(conditionEffect);

        _sendingData.damageMotion = true;
        // Flash and shake travel with the hit data; Fire itself never triggers them.
        _sendingData.flashEffect = _skillData.flashEffect;
        _sendingData.shakeEffect = _skillData.shakeEffect;
    }

    private void InitFireData() {
        _fireData.projectileData = ProjectileDataPool.instance.GetProjectileData(ProjectileType.InannaSummon);
        _fireData.sendingData = _sendingData;
        // The effect built by InitEffect becomes the hit effect, so InitEffect must have run
        // before this.
        _fireData.hitEffect = _effects[0];
        _fireData.isPiercing = false;
        _fireData.isBounding = false;
        _fireData.duplicationHit = false;
    }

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

    // Summons a bomb that flies at each enemy and bursts on it.
    private void Fire() {
        // Damage is set once before the loop, so every projectile of a cast carries the same
        // value: totalAtk 150 and damageMultiple 2 give -300 each.
        SetSendingData();

        CharacterBehaviorController[] targets = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);
        for (int i = 0; i < targets.Length; i++) {
            // The one FireData is re-aimed at each opponent before its Fire call. Opponents that
            // are not available targets get no projectile, and an empty opponent list fires
            // nothing.
            if (targets[i].IsAvailableTarget()) {
                _fireData.SetStartPosition(_invokerTransform.position, _startPositionOffset);
                _fireData.SetDestination(targets[i], FireDestinationType.Center);
                ProjectileManager.instance.Fire(_fireData);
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
            case CherryEventType.Fire:
                Fire();
                break;
        }
    }
}
