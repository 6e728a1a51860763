/*
 * Runs an area attack that places an explosion effect on each available opponent and deals damage
 * when each effect signals a collision. Animation Effect events spawn the effects with this
 * controller as their listener. Each effect's Collision event then runs a box hit test centered on
 * that effect's position. The skill ends on the End event after the last animation. Invoke only
 * pauses attacks and stops movement, so EndSkill has nothing else to restore.
 */
using UnityEngine;

[System.Serializable]
public sealed class OrcHeroWizardExplosionData : BaseActiveSkillData
{
    /********************************************************************
        Inspector serialized members
    *********************************************************************/
	[SerializeField]
	private float _damageMultiple = 0.0f;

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

    /********************************************************************
        Methods
    *********************************************************************/
	public override void Init()
    {
        _skillId = SkillId.OrcHeroWizardExplosion;
        _nameKey = _skillId.GetStringValue();
        _descriptionKey = _skillId.GetStringValue() + "_D";
        _skillSpriteIndex = 0;
        _effectiveRangeX = 80;
        _effectiveRangeY = 30;
    }
}

public sealed class OrcHeroWizardExplosionController : BaseSkillController, IAnimationModuleListener, IEffectListener
{
	/********************************************************************
		Member variables
	*********************************************************************/
	private OrcHeroWizardExplosionData			_skillData			= null;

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
		_skillData = (OrcHeroWizardExplosionData)_skillSet.skillData;
		// There is no invokable target; the skill chooses its victims when the Effect event fires.
		_skillData.invokableTarget = SkillInvokableTarget.None;
		_skillData.effectiveRangeType = SkillEffectiveRangeType.Around;
	}

    private void InitEffect()
    {
        _effects = new EffectExecuter[1];
        _effects[0] = new EffectExecuter(EffectId.OrcHeroWizardExplosionRun, 0.0f, 0.0f);
    }

    private void InitSendingData()
	{
		_sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);
		ConditionEffectData conditionData = null;

		// Index 0 carries the HP change that SetSendingData fills in before each hit pass.
		conditionData = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0.0f, 0.0f);
        _sendingData.conditionEffectList.Add(conditionData);
	}

	private void SetSendingData()
	{
		// Damage is total attack times damageMultiple, negated for a CurrentHp change; e.g. 150
		// times 2 gives -300.
		float damage = (float)(_statusData.totalAtk);
		damage *= _skillData.damageMultiple;
		damage *= -1.0f;
		_sendingData.conditionEffectList[0].effectValue = damage;
        _sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;
	}

    public override void Invoke(Transform target, IBehaviorModuleListener listener)
    {
		_invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        _behaviorListener = listener;
		_currentAnimation = 0;
		_attackModule.Pause();
		_moveModule.Stop();
        PlayAnimation();

        if (_behaviorListener != null)
        {
            _behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        }
    }

    private void PlayAnimation()
    {
        if (_currentAnimation < _aniDataArray.Length)
        {
			// Before each animation, the facing is re-applied from the sign of the current scale.
			int dir = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
			_invokerController.ChangeDirection(dir);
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

	private void ShowEffect()
	{
		// Places one effect on each available opponent, at its position and scale, always facing
		// right and one depth below that opponent's renderer. This controller receives each
		// effect's events.
		var targetList = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);

		for (int i = 0; i < targetList.Length; i++)
		{
			if (targetList[i].IsAvailableTarget())
			{
				Vector3 position = targetList[i].selfTransform.position;
				Vector3 scale = targetList[i].selfTransform.localScale;
				_effects[0].Show(position, scale, (int)(DRFaceDirection.LookRight), targetList[i].selfRenderer.depth - 1, this);
			}

			targetList[i] = null;
		}

		targetList = null;
	}

	private void CheckCollision(Vector3 effectPosition)
	{
		// Flash and shake run once per effect collision, even when no target is inside the box.
		if (_skillData.flashEffect)
        {
			ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
        }

		if (_skillData.shakeEffect)
        {
            ImageEffect.instance.ScreenShaken(12.0f);
        }

		SetSendingData();
		float halfRangeX = _skillData.effectiveRangeX;
		float halfRangeY = _skillData.effectiveRangeY;
		// The box is centered on the position carried by the effect event, not on the invoker. A
		// target standing near another victim can fall inside several boxes and be hit once per
		// explosion.
		float rangeCenterX = effectPosition.x;
		float rangeCenterY = effectPosition.y;
		CharacterBehaviorController[] targets = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);

		for (int i = 0; i < targets.Length; i++)
		{
			float distanceX = Mathf.Abs(rangeCenterX - targets[i].selfTransform.position.x);
            float distanceY = Mathf.Abs(rangeCenterY - targets[i].selfTransform.position.y);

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
        switch (evt.eventType)
        {
		case CherryEventType.End:
            PlayAnimation();
            break;

		case CherryEventType.Effect:
			ShowEffect();
			break;
        }
    }

	public void ReceiveEffectEvent(CherryAnimationEvent evt, EffectChannelController channel, Transform parent)
	{
        switch (evt.eventType)
        {
		// Only Collision events from the effects are handled, and each one triggers its own hit
		// pass.
		case CherryEventType.Collision:
			CheckCollision(evt.position);
			break;
        }
	}
}
