/*
 * Performs the stone golem's ground shock around itself. Init prepares one effect and a reusable
 * attack payload containing a damage entry, a fixed stun and knockback. Invoke pauses attacking,
 * stops movement and plays the clips in order, with each End event moving to the next clip until
 * EndSkill reports completion. Effect events only draw the visual. Collision events fill in the
 * damage, test every opponent against a box centred on the golem, and push each hit target away
 * from that centre.
 */
using UnityEngine;

public sealed class StoneGolemRoundShockController : BaseSkillController, IAnimationModuleListener
{
    #region Field
    StoneGolemRoundShockData _skillData;

    #endregion

    #region Constructor
    public StoneGolemRoundShockController()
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
        _skillData = (StoneGolemRoundShockData)_skillSet.skillData;

        _skillData.invokableTarget = SkillInvokableTarget.None;
        _skillData.effectiveRangeType = SkillEffectiveRangeType.Around;
    }

    private void InitEffect()
    {
        _effects = new EffectExecuter[1];
        _effects[0] = new EffectExecuter(EffectId.StoneGolemRoundShockRun);
    }

    private void InitSendingData()
    {
        // Index 0 is the damage entry that SetSendingData fills in and index 1 is the stun, so the
        // order of the adds must match those indices.
        _sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);

        ConditionEffectData conditionData = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp);
        _sendingData.conditionEffectList.Add(conditionData);

        // The stun length is fixed at 3 seconds here and is not read from the skill data.
        float stunTime = 3.0f;
        conditionData = new ConditionEffectData(ConditionEffectType.Stun,StatusType.None,stunTime);
        _sendingData.conditionEffectList.Add(conditionData);

        _sendingData.pushing = true;
    }
    #endregion

    #region Skill Method
    private void SetSendingData()
    {
        // Damage is the invoker's total attack times the multiple, negated so that it lowers
        // current HP. For example, totalAtk 100 with damageMultiple 1.5 sends -150 as a constant.
        float damage = (_statusData.totalAtk);
        damage = damage * _skillData.damageMultiple;
        damage = -damage;

        _sendingData.conditionEffectList[0].effectValue = damage;
        _sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;
    }

    public override void Invoke(Transform target, IBehaviorModuleListener listener)
    {
        _invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);

        //Skill Behavior Start
        _behaviorListener = listener;
        _currentAnimation = 0;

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
            // Reapplies the facing given by the sign of the scale's x before each clip, so the
            // golem faces the same way through the whole sequence.
            int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
            _invokerController.ChangeDirection(direction);

            _animationModule.Play(_aniDataArray[_currentAnimation], this);

            _currentAnimation++;
        }
        else
        {
            this.EndSkill();
        }
    }

    protected override void EndSkill()
    {   
        _currentAnimation = 0;

        _invokerController.CompleteSkill(_invokerController,skillData.skillId);

        //Call Listener
        if (_behaviorListener != null)
        {
            _behaviorListener.CompleteSkill(_invokerController, _skillData.skillId);
        }
    }

    private void ShowEffect()
    {
        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
        Vector3 position = _invokerTransform.position;
        Vector3 localScale = _invokerTransform.localScale;
        // Shown at the golem's position, scale and facing, one depth step behind its renderer.
        _effects[0].Show(position,localScale,direction, _invokerRenderer.depth-1);
    }

    private void CheckCollision()
    {       
        //Flash Effect
        if(_skillData.flashEffect)
        {
            ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
        }

        //Shake Effect
        if(_skillData.shakeEffect)
        {
            ImageEffect.instance.ScreenShaken(12f);
        }

        // The payload is refreshed once per Collision event, so damage follows the invoker's
        // attack at the moment of impact.
        this.SetSendingData();

        // Horizontally the box spans the golem's own half width plus the skill range; vertically
        // it spans the skill range alone. For example, halfSizeX 50 and effectiveRangeX 100 give
        // 150, so a target with halfSizeX 30 is in reach when its centre is within 180.
        float halfRangeX = _invokerController.halfSizeX+ _skillData.effectiveRangeX;
        float halfRangeY = _skillData.effectiveRangeY;

        float rangeCenterX = _invokerTransform.position.x;
        float rangeCenterY = _invokerTransform.position.y;

        // Every opponent of the golem's force is checked. A target is hit only if it overlaps the
        // box and also reports itself available.
        CharacterBehaviorController[] targets = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);
        for (int i = 0; i < targets.Length; i++)
        {
            float distanceX = Mathf.Abs(rangeCenterX - targets[i].selfTransform.position.x);
            float distanceY = Mathf.Abs(rangeCenterY - targets[i].selfTransform.position.y);

            if (distanceX > halfRangeX+ targets[i].halfSizeX || distanceY > halfRangeY+ targets[i].halfSizeY)
            {
                //범위보다 멀리 있으면 다음 대상을 검토
            }
            else if (targets[i].IsAvailableTarget())  // 공격 성공!
            {
                //타겟 방향에 따른 넉백 방향 결정
                int pushDirection = 0;
                // Knockback points away from the golem. Targets to its right get +150, and every
                // other target gets -150, including one at exactly the same x.
                if (rangeCenterX < targets[i].selfTransform.position.x)
                {
                    pushDirection = 1;
                }
                else
                {
                    pushDirection = -1;
                }
                // The payload is shared, so its distance is overwritten for each target and must
                // be set just before that target's OnHit.
                _sendingData.pushingDistance = 150*pushDirection;

                targets[i].OnHit(_sendingData);
            }

            targets[i] = null;
        }
        targets = null;
    }
    #endregion


    #region Interface Method - IAnimationModuleListener
    public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
    {
        // Damage happens only on Collision events, so the clips must contain a Collision event for
        // the shock to hit anything.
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
