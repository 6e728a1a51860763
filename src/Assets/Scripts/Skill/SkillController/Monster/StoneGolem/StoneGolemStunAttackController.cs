/*
 * Performs the stone golem's single-target melee strike, which has a chance to stun. Invoke
 * records the target and its components, pauses attacking, stops movement and plays the clips in
 * order, turning the golem toward the target before each clip. End events advance the clips until
 * EndSkill reports completion, and Effect events draw the strike visual. A Collision event rolls
 * the stun, sets the damage, and hits the recorded target if it overlaps a box in front of the
 * golem and is available.
 */
using UnityEngine;

public sealed class StoneGolemStunAttackController : BaseSkillController, IAnimationModuleListener
{
    #region Field
    StoneGolemStunAttackData _skillData;
    #endregion

    #region Constructor
    public StoneGolemStunAttackController()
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
        this.BaseInit(invokerController, skillSet);
        this.InitSkillData();
        this.InitEffect();
        this.InitSendingData();
    }

    private void InitSkillData()
    {
        _skillData = (StoneGolemStunAttackData)_skillSet.skillData;

        _skillData.invokableTarget = SkillInvokableTarget.Enemy;
        _skillData.effectiveRangeType = SkillEffectiveRangeType.Single;

        // Marks the skill as not granting invulnerability; this flag is forwarded to StartSkill on
        // every invoke.
        _isUnbeatable = false;
    }

    private void InitEffect()
    {
        _effects = new EffectExecuter[1];
        _effects[0] = new EffectExecuter(EffectId.StoneGolemStunAttackRun);
    }

    private void InitSendingData()
    {
        _sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);
        ConditionEffectData conditionData = null;

        conditionData = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp);
        _sendingData.conditionEffectList.Add(conditionData);

        // Index 1 is the stun entry, switched on or off per hit in SetSendingData. Its duration is
        // read from the data once, at init.
        conditionData = new ConditionEffectData(ConditionEffectType.Stun, StatusType.None, _skillData.stunTime);
        _sendingData.conditionEffectList.Add(conditionData);
    }
    #endregion

    #region Skill Method
    private void SetSendingData()
    {
        // Damage is the total attack times the multiple, negated. For example, totalAtk 120 with
        // damageMultiple 2 sends -240.
        float damage = (_statusData.totalAtk);
        damage = damage * _skillData.damageMultiple;
        damage = -damage;

        _sendingData.conditionEffectList[0].effectValue = damage;
        _sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;

        // The integer Random.Range excludes 100 and yields 0 to 99, so stunChance acts as a
        // percentage. A value of 30 stuns on 30 of the 100 rolls, 0 never stuns, and 100 or more
        // always stuns.
        int ratio = UnityEngine.Random.Range(0, 100);
        if (ratio < _skillData.stunChance)
        {
            // When the stun fires, damageMotion is cleared; otherwise it is set. Exactly one of
            // the two is on for each hit.
            _sendingData.conditionEffectList[1].isActivated = true;
            _sendingData.damageMotion = false;
        }
        else
        {
            _sendingData.conditionEffectList[1].isActivated = false;
            _sendingData.damageMotion = true;
        }
    }

    public override void Invoke(Transform target, IBehaviorModuleListener listener)
    {
        _invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);

        //Skill Behavior Start
        _behaviorListener = listener;
        _currentAnimation = 0;

        _targetTransform = target;
        // The target must be non-null because its components are read here. These cached
        // references are used later by PlayAnimation and CheckCollision.
        _targetController = target.GetComponent<CharacterBehaviorController>();
        _targetCollider = target.GetComponent<CharacterController>();
        _targetRenderer = target.GetComponent<EasyMotion2D.SpriteRenderer>();

        _attackModule.Pause();
        _moveModule.Stop();

        this.PlayAnimation();

        //Call Listener
        if (_behaviorListener != null)
        {
            _behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        }
    }

    private void PlayAnimation()
    {
        if (_currentAnimation < _aniDataArray.Length)
        {
            int direction = 0;
            // Faces the target: +1 when it is to the right, -1 when it is to the left, and the
            // current facing when both share the same x.
            if (_invokerTransform.position.x < _targetTransform.position.x)
            {
                direction = 1;
            }
            else if (_invokerTransform.position.x > _targetTransform.position.x)
            {
                direction = -1;
            }
            else
            {
                direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
            }

            _invokerController.ChangeDirection(direction);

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
        Vector3 position = _invokerTransform.position;
        Vector3 localScale = _invokerTransform.localScale;
        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
        _effects[0].Show(position,localScale, direction, _invokerRenderer.depth - 1);
    }

    private void CheckCollision()
    {
        // The stun roll happens once per Collision event, even when the target turns out to be out
        // of reach.
        this.SetSendingData();

        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);

        // The hit box is half the invoking range wide and centred that far ahead of the golem. For
        // example, a range of 250 gives halfRangeX 125, so facing right from x 0 the centre is at
        // 125. A target with halfSizeX 20 at x 260 is then hit, because its distance of 135 is
        // within 145.
        float halfRangeX = _skillData.invokingRange*0.5f;
        // Vertical reach is the golem's half height plus 10, widened further by the target's half
        // height.
        float halfRangeY = _invokerController.halfSizeY + 10;

        float rangeCenterX = _invokerTransform.position.x +(halfRangeX*direction);
        float rangeCenterY = _invokerTransform.position.y;

        float distanceX = Mathf.Abs(rangeCenterX - _targetTransform.position.x);
        float distanceY = Mathf.Abs(rangeCenterY - _targetTransform.position.y);

        if (distanceX > halfRangeX + _targetController.halfSizeX || distanceY > halfRangeY + _targetController.halfSizeY)
        {
        }
        else  // 공격 성공!
        {
            // Availability is checked only after the overlap test passes.
            if (_targetController.IsAvailableTarget())
            {
                _targetController.OnHit(_sendingData);
            }
        }
    }

    protected override void EndSkill()
    {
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
        // End events chain the clips, Effect events only draw visuals, and damage lands only on
        // Collision events.
        switch (evt.eventType)
        {
            case CherryEventType.End:
                this.PlayAnimation();
                break;

            case CherryEventType.Effect:
                this.ShowEffect();
                break;

            case CherryEventType.Collision:
                this.CheckCollision();
                break;

            default:
                break;
        }
    }
    #endregion
}
