/*
 * An area skill centered on the invoker. It plays the animation sequence, shows a run effect on
 * the Effect event, and on each Collision event damages every available opponent inside a
 * rectangle around the invoker, stunning them by chance. The reusable InvokerData holds damage at
 * index 0 and the stun at index 1, and SetSendingData rewrites both on every collision. End events
 * step through the clips, and after the last one EndSkill notifies the invoker and the listener.
 */
using UnityEngine;
using EasyMotion2D;

public sealed class OrcHeroWizardRoundStunController : BaseSkillController, IAnimationModuleListener
{
	private OrcHeroWizardRoundStunData _skillData;

	public OrcHeroWizardRoundStunController()
	{
	}

	private void OnDestroy()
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
        _skillData = (OrcHeroWizardRoundStunData)_skillSet.skillData;
        _skillData.invokableTarget = SkillInvokableTarget.None;
		_skillData.effectiveRangeType = SkillEffectiveRangeType.Around;
    }

    private void InitEffect()
    {
		_effects = new EffectExecuter[1];
		_effects[0] = new EffectExecuter(EffectId.OrcHeroWizardRoundStunRun, 0, 0);
    }

    private void InitSendingData()
    {
        _sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);

        ConditionEffectData effectData = null;

		// Hit Euffect
		effectData = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0, 0);
		// Order matters: SetSendingData writes damage to index 0 and toggles the stun at index 1
		// by position.
		_sendingData.conditionEffectList.Add(effectData);

		// Stun Euffect
		effectData = new ConditionEffectData(ConditionEffectType.Stun, StatusType.None, _skillData.stunTime, 0);
		_sendingData.conditionEffectList.Add(effectData);
    }

    private void SetSendingData()
    {
        // hit
        float power = _statusData.totalAtk;
        power *= _skillData.damageMultiple;
        power *= -1;
        _sendingData.conditionEffectList[0].effectValue = power;
        _sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;

		// One roll per Collision event covers every target in that sweep. Random.Range(0, 100)
		// yields 0..99, so stunChance 30 stuns on rolls 0..29. A stun turns damageMotion off; a
		// miss deactivates the stun entry and keeps the damage motion.
		int randomValue = Random.Range(0, 100);
		if(randomValue < _skillData.stunChance)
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

        _attackModule.Pause();
        _moveModule.Stop();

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
			// Facing is taken from the invoker's own scale, so it doesn't change across clips.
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
        // Reset so that the next Invoke begins at the first clip.
        _currentAnimation = 0;
        _invokerController.CompleteSkill(_invokerController, skillData.skillId);

        if(_behaviorListener != null)
        {
            _behaviorListener.CompleteSkill(_invokerController, _skillData.skillId);
        }
    }

	private void ShowEffect()
	{
		int dir = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
		Vector3 position = _invokerTransform.position;
		Vector3 scale = _invokerTransform.localScale;
		// Drawn at the invoker with its scale and facing, one depth step behind its renderer.
		_effects[0].Show(position, scale, dir, _invokerRenderer.depth - 1, null);
	}

	private void CheckCollision()
	{
		// Flash and shake run on every Collision event, even when no opponent is in range.
		if(_skillData.flashEffect)
		{
			ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
		}

		if(_skillData.shakeEffect)
		{
			ImageEffect.instance.ScreenShaken(12);
		}

        SetSendingData();

        // Half extents centered on the invoker. With 260 and 60, the box spans 520 by 120 before
        // target half sizes are added.
        float halfRangeX = _skillData.effectiveRangeX;
        float halfRangeY = _skillData.effectiveRangeY;
        float rangeCenterX = _invokerTransform.position.x;
        float rangeCenterY = _invokerTransform.position.y;

		CharacterBehaviorController[] targets = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);

		for(int i=0; i<targets.Length; i++)
		{
			float distanceX = Mathf.Abs(rangeCenterX - targets[i].selfTransform.position.x);
			float distanceY = Mathf.Abs(rangeCenterY - targets[i].selfTransform.position.y);

			// A target counts when, on both axes, its distance from the center is no more than the
			// half range plus its own half size.
			if(distanceX > halfRangeX + targets[i].halfSizeX || distanceY > halfRangeY + targets[i].halfSizeY)
			{
				continue;
			}
			else
			{
				if(targets[i].IsAvailableTarget())
				{
					targets[i].OnHit(_sendingData);
                }
			}

			targets[i] = null;
		}

		targets = null;
    }

    public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
    {
        // End chains to the next clip or ends the skill, Effect draws the run effect, and
        // Collision applies the hit.
        switch(evt.eventType)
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

            default:
                break;
        }
    }
}
