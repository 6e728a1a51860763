/*
 * Defines the orc hero's jump attack: skill data holding a damage multiple, a stun duration and a
 * stun chance, and a controller that plays the skill's animations in order and acts on their
 * events. Move events launch a jump to beside the target. Effect events flash, shake and place a
 * dust effect at the invoker. Collision events roll for stun once and hit every available opponent
 * in a box around the invoker. The End event after the last animation ends the skill. Init must
 * run before Invoke, because the hit code relies on the effect and InvokerData that Init creates.
 */
using UnityEngine;

[System.Serializable]
public sealed class OrcHeroJumpSkillData : BaseActiveSkillData
{
    /********************************************************************
        Inspector serialized members
    *********************************************************************/
	[SerializeField]
	private float _damageMultiple = 0.0f;
	[SerializeField]
	private float _stunTime = 0.0f;
	/// <summary>
	/// Percent chance of stun, compared against a roll of 0 to 99 in SetSendingData; it is stored
	/// as an int but exposed as a float.
	/// </summary>
	[SerializeField]
	private int _stunChance = 0;

    /********************************************************************
        Properties
    *********************************************************************/
	public float damageMultiple
	{
		get
		{
			return _damageMultiple;
		}
	}

	public float stunTime
	{
		get
		{
			return _stunTime;
		}
	}

	public float stunChance
	{
		get
		{
			return _stunChance;
		}
	}

    /********************************************************************
        Methods
    *********************************************************************/
	public override void Init()
    {
        // The name and description keys both come from the skill id string, with the description
        // key adding the "_D" suffix.
        _skillId = SkillId.OrcHeroJump;
        _nameKey = _skillId.GetStringValue();
        _descriptionKey = _skillId.GetStringValue() + "_D";
        _skillSpriteIndex = 1;
        _effectiveRangeX = 200;
        _effectiveRangeY = 60;
    }
}

public sealed class OrcHeroJumpController : BaseSkillController, IAnimationModuleListener
{
	/********************************************************************
		Member variables
	*********************************************************************/
	private OrcHeroJumpSkillData			_skillData			= null;

	/********************************************************************
		Mono behaviour events
	*********************************************************************/
	void	OnDestroy()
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

    private void InitSkillData()
	{
		// The enemy target type and the Around range type are written onto the skill data during
		// Init.
		_skillData = (OrcHeroJumpSkillData)_skillSet.skillData;
		_skillData.invokableTarget = SkillInvokableTarget.Enemy;
		_skillData.effectiveRangeType = SkillEffectiveRangeType.Around;
	}

    private void InitEffect()
    {
        _effects = new EffectExecuter[1];
        _effects[0] = new EffectExecuter(EffectId.OrcHeroJumpDust, 0.0f, 0.0f);
    }

    private void InitSendingData()
	{
		_sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);
		ConditionEffectData conditionData = null;

		conditionData = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0.0f, 0.0f);
        _sendingData.conditionEffectList.Add(conditionData);

		// Index 1 is the stun entry. Its duration is read from the skill data once here, and
		// SetSendingData switches it on or off for each collision.
		conditionData = new ConditionEffectData(ConditionEffectType.Stun, StatusType.None, _skillData.stunTime, 0.0f);
        _sendingData.conditionEffectList.Add(conditionData);
	}

	private void SetSendingData()
	{
		float damage = (float)(_statusData.totalAtk);
		damage *= _skillData.damageMultiple;
		damage *= -1.0f;
		_sendingData.conditionEffectList[0].effectValue = damage;
        _sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;

		// One roll per collision event applies to every target that event hits; e.g. stunChance 25
		// stuns on rolls 0 to 24, one time in four. A stunning hit clears damageMotion, and a
		// normal hit sets it.
		int rand = Random.Range(0, 100);

		if (rand < _skillData.stunChance)
		{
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
        _behaviorListener = listener;
		_currentAnimation = 0;
		_targetTransform = target;
		_targetController = target.GetComponent<CharacterBehaviorController>();
		_attackModule.Pause();
		_moveModule.Stop();

		// Face the target, so that JumpTarget's landing offset and the dust effect's facing match
		// the side the target is on.
		int dir = (int)(DRFaceDirection.LookRight);
		
		if (_invokerTransform.position.x > _targetTransform.position.x)
		{
			dir = (int)(DRFaceDirection.LookLeft);
		}

        _invokerController.ChangeDirection(dir);
		PlayAnimation();

        if (_behaviorListener != null)
        {
            _behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        }
    }

    private void PlayAnimation()
    {
        // Once the last animation has played, the next End event ends the skill.
        if (_currentAnimation < _aniDataArray.Length)
        {
            _animationModule.Play(_aniDataArray[_currentAnimation], this);
            _currentAnimation++;
        }
		else
		{
			EndSkill();
		}
    }

    protected override void EndSkill()
    {
        _currentAnimation = 0;
		_invokerController.CompleteSkill(_invokerController, skillData.skillId);

        if (_behaviorListener != null)
        {
            _behaviorListener.CompleteSkill(_invokerController, _skillData.skillId);
        }
    }

    private void JumpTarget()
    {
        // Lands beside the target rather than on it, offset by the target's halfSizeX toward the
        // side the invoker faces from; e.g. when facing left, the landing X is the target's X plus
        // halfSizeX.
        Vector3 jumpPosition = _targetTransform.position;
        int dir = CommonMethod.CheckDirection(_invokerTransform.localScale.x);

        if (0 > dir)
        {
            jumpPosition.x += _targetController.halfSizeX;
        }
        else
        {
            jumpPosition.x -= _targetController.halfSizeX;
        }

        // Speed grows with the distance to the target itself and is truncated to int; e.g. a
        // distance of 400 gives speed 1000. No listener is passed, so the landing sends no
        // callback and the animation events carry the skill on.
        float distance = Vector3.Distance(_invokerTransform.position, _targetTransform.position);
        int speed = (int)(distance * 2.5f);
		_moveModule.Move(jumpPosition, speed, MovingDirectionSetting.Default, false, null);
    }

	private void ShowEffect()
	{
        if (_skillData.flashEffect)
        {
			ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
        }

		if (_skillData.shakeEffect)
        {
            ImageEffect.instance.ScreenShaken(12.0f);
        }

        Vector3 position = _invokerTransform.position;
        Vector3 scale = _invokerTransform.localScale;
        int dir = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
		// The dust is placed at the invoker's position, scale and facing, one depth below the
		// invoker's renderer, with no effect listener.
		_effects[0].Show(position, scale, dir, _invokerRenderer.depth - 1, null);
	}

	private void CheckCollision()
	{
		// Damage and the stun roll are refreshed on every collision event.
		SetSendingData();
		float halfRangeX			= _skillData.effectiveRangeX;
		float halfRangeY			= _skillData.effectiveRangeY;
		float rangeCenterX			= _invokerTransform.position.x;
		float rangeCenterY			= _invokerTransform.position.y;
		CharacterBehaviorController[]	targets			= _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);

		for (int i = 0; i < targets.Length; i++)
		{
			float distanceX = Mathf.Abs(rangeCenterX - targets[i].selfTransform.position.x);
            float distanceY = Mathf.Abs(rangeCenterY - targets[i].selfTransform.position.y);

			// Box overlap test around the invoker's position: a target counts when the X gap is
			// within effectiveRangeX plus its halfSizeX and the Y gap is within effectiveRangeY
			// plus its halfSizeY; e.g. range 200 and halfSizeX 40 give an X limit of 240.
			if (distanceX > halfRangeX + targets[i].halfSizeX || distanceY > halfRangeY + targets[i].halfSizeY)
            {
                continue;
            }

			if (targets[i].IsAvailableTarget())
			{
				targets[i].OnHit(_sendingData);
			}

			targets[i] = null;
		}

		targets = null;
	}

    public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
    {
        // The order of events comes from the animation data; this method only maps each event type
        // to its action.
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

		case CherryEventType.Move:
			JumpTarget();
			break;
        }
    }
}
