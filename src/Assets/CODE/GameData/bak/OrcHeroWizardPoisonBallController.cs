/*
 * A ranged skill that turns the invoker toward one enemy, plays the animation sequence, and on
 * each Fire event launches a poison-ball projectile at the target carrying a damage-over-time
 * effect. Init builds the reusable InvokerData and a FireData that refers to it. Because of that
 * link, the damage written by SetSendingData just before each launch travels with the projectile.
 * End events step through the clips, and after the last clip EndSkill reports completion to the
 * invoker and the listener. ReleaseSelf, also reached from OnDestroy, frees the FireData and drops
 * the skill data.
 */
using UnityEngine;
using EasyMotion2D;

public sealed class OrcHeroWizardPoisonBallController : BaseSkillController, IAnimationModuleListener
{
	private OrcHeroWizardPoisonBallData _skillData;

	/// <summary>
	/// Created with the controller and reused for every shot. ReleaseSelf releases and nulls it,
	/// and the null guard makes a second release do nothing.
	/// </summary>
	private FireData _fireData = new FireData();

	public OrcHeroWizardPoisonBallController()
	{
	}

	/// <summary>
	/// Added to the invoker's position to give the projectile's launch point in Fire.
	/// </summary>
	private static Vector2 _startPositionOffset = new Vector2(90, 180);

	private void OnDestroy()
	{
		ReleaseSelf();
	}

	public override void ReleaseSelf()
	{
		base.ReleaseSelf();

		if (_fireData != null)
		{
			_fireData.ReleaseSelf();
			_fireData = null;
		}

        _skillData = null;
    }

    public override void Init(CharacterBehaviorController invokerController, ActiveSkillSet skillSet)
    {
        BaseInit(invokerController, skillSet);
        InitSkillData();
        InitEffect();
        InitSendingData();
        InitFireData();
    }

    private void InitSkillData()
    {
        _skillData = (OrcHeroWizardPoisonBallData)_skillSet.skillData;
        _skillData.invokableTarget = SkillInvokableTarget.Enemy;
        _skillData.effectiveRangeType = SkillEffectiveRangeType.Single;
        _isAvailableToChangeTarget = true;

        // Passed as false in both StartSkill calls made by Invoke.
        _isUnbeatable = false;
    }

    private void InitEffect()
    {
    }

    private void InitSendingData()
    {
        _sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);

        // The CurrentHp effect lasts continuanceTime and gets invalidTime 1 as its fourth
        // argument; its value is filled in per shot by SetSendingData.
        float invalidTime = 1;

        ConditionEffectData effectData = null;
        effectData = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, _skillData.continuanceTime, invalidTime);

        // Gives the hit character the configured color in Brightness mode along with the effect.
        ColorEffectData colorData = new ColorEffectData(_skillData.changingColor, SpriteRenderModeType.Brightness);
        effectData.colorData = colorData;

        _sendingData.conditionEffectList.Add(effectData);

        _sendingData.damageMotion = true;

        if (_skillData.flashEffect)
        {
            _sendingData.flashEffect = true;
        }

        if(_skillData.shakeEffect)
        {
            _sendingData.shakeEffect = true;
        }
    }

    private void InitFireData()
    {
        _fireData.projectileData = ProjectileDataPool.instance.GetProjectileData(ProjectileType.PoisonBall);
        // The fire data keeps this InvokerData object, so InitSendingData must run before
        // InitFireData, and later value changes show up in the next shot.
        _fireData.sendingData = _sendingData;
        _fireData.hitEffect = null;
        _fireData.isPiercing = false;
        _fireData.isBounding = false;
        _fireData.duplicationHit = false;
    }

    private void SetSendingData()
    {
        // hit
        float power = _statusData.totalAtk;
        power *= _skillData.damageMultiple;
        power *= -1;
        // The single condition entry gets the negated attack times the multiplier. For example,
        // totalAtk 120 and damageMultiple 0.5 give -60.
        _sendingData.conditionEffectList[0].effectValue = power;
        _sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;
    }

    public override void Invoke(Transform target, IBehaviorModuleListener listener)
    {
        _invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);

        _behaviorListener = listener;
        _currentAnimation = 0;

        _targetTransform = target;
        _targetController = target.GetComponent<CharacterBehaviorController>();
        _targetCollider = target.GetComponent<CharacterController>();
        _targetRenderer = target.GetComponent<SpriteRenderer>();

        _attackModule.Pause();
        _moveModule.Stop();

        // There is no move step; the first clip starts at once.
        PlayAnimation();

        if(_behaviorListener != null)
        {
            _behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        }
    }

    private void PlayAnimation()
    {
        if(_currentAnimation < _aniDataArray.Length)
        {
            int dir = 0;
            // Before each clip the invoker turns to face the target by x; when the x values are
            // equal, its current facing is kept.
            if (_invokerTransform.position.x < _targetTransform.position.x)
            {
                dir = 1;
            }
            else if (_invokerTransform.position.x > _targetTransform.position.x)
            {
                dir = -1;
            }
            else
            {
                dir = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
            }

            _invokerController.ChangeDirection(dir);

            _animationModule.Play(_aniDataArray[_currentAnimation], this);
            _currentAnimation++;
        }
        else
        {
            EndSkill();
        }
    }

    private void Fire()
    {
        // If the target is no longer available, nothing is launched, but the animation chain still
        // continues.
        if (_targetController.IsAvailableTarget())
        {
            SetSendingData();

            // The start point is the invoker's position plus the fixed offset; the destination is
            // the target's center.
            _fireData.SetStartPosition(_invokerTransform.position, _startPositionOffset);
            _fireData.SetDestination(_targetController, FireDestinationType.Center);

            ProjectileManager.instance.Fire(_fireData, null);
        }
    }

    protected override void EndSkill()
    {
        // Reset so that the next Invoke begins at the first clip.
        _currentAnimation = 0;
        _invokerController.CompleteSkill(_invokerController, skillData.skillId);

        if (_behaviorListener != null)
        {
            _behaviorListener.CompleteSkill(_invokerController, skillData.skillId);
        }
    }

    public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
    {
        // End advances the chain and Fire launches a shot; all other events are ignored.
        switch (evt.eventType)
        {
            case CherryEventType.End:
                PlayAnimation();
                break;

            case CherryEventType.Fire:
                Fire();
                break;

            default:
                break;
        }
    }
}
