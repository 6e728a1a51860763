/*
 * An untargeted area skill. On the animation's Effect event it picks a random available opponent
 * and shows a start effect at that position. When the start effect raises its Fire event, a
 * lasting field effect appears there. A coroutine then applies the damage-over-time effect once
 * per second to every available opponent inside the field's rectangle until fieldContinuanceTime
 * has passed. Init must precede Invoke: it sets the field effect's data lengths to the field
 * duration and builds the reusable InvokerData. End events chain clips and finish the skill
 * separately from the field coroutine, and EndSkill does not stop that coroutine.
 */
using System.Collections;
using UnityEngine;
using EasyMotion2D;

public sealed class OrcHeroWizardPoisonFieldController : BaseSkillController, IAnimationModuleListener, IEffectListener
{
	private OrcHeroWizardPoisonFieldData _skillData;

	public OrcHeroWizardPoisonFieldController()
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
        _skillData = (OrcHeroWizardPoisonFieldData)_skillSet.skillData;
        _skillData.invokableTarget = SkillInvokableTarget.None;
		_skillData.effectiveRangeType = SkillEffectiveRangeType.Around;
        _isAvailableToChangeTarget = true;
    }

    private void InitEffect()
    {
		_effects = new EffectExecuter[2];
		_effects[0] = new EffectExecuter(EffectId.OrcHeroWizardPoisonFieldRun1, 0, 0);
		_effects[1] = new EffectExecuter(EffectId.OrcHeroWizardPoisonFieldRun2, 0, 0);

		// The EffectData fetched from the pool is edited directly: its length and the length of
		// each chained effect are set to the field duration.
		EffectData effectData = EffectDataPool.instance.GetEffectData(EffectId.OrcHeroWizardPoisonFieldRun2);
		effectData.length = _skillData.fieldContinuanceTime;
		int chainCount = effectData.GetChainEffectCount();
		for(int i=0; i<chainCount; i++)
		{
			effectData.GetChainEffectData(i).effectData.length = _skillData.fieldContinuanceTime;
		}
    }

    private void InitSendingData()
    {
        _sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);

		float invalidTime = 1;

        ConditionEffectData effectData = null;
        // The CurrentHp effect lasts continuanceTime with invalidTime 1; SetSendingData writes its
        // value when a field appears.
        effectData = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, _skillData.continuanceTime, invalidTime);

        ColorEffectData colorData = new ColorEffectData(_skillData.changingColor, SpriteRenderModeType.Brightness);
        effectData.colorData = colorData;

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
			// Facing is reapplied from the invoker's own scale, so the direction stays the same
			// across clips.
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

	private void ShowStartEffect()
	{
		//Get enemy character position
		Vector3 position = _invokerTransform.position;

		// The position defaults to the invoker's own, which is used when no opponent qualifies.
		CharacterBehaviorController[] opponentList = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);

		if(opponentList != null && 0 < opponentList.Length)
		{
			// Random picks are tried until opponentList.Length of them have missed; then the list
			// is scanned in order for the first available opponent. For example, with 3 opponents
			// all unavailable, 3 random misses lead to a scan that finds none, and the invoker's
			// position stays.
			int countForCheckContiue = 0;
			while(true)
			{
				int index = UnityEngine.Random.Range(0, opponentList.Length);

				if(opponentList[index].IsAvailableTarget())
				{
					position = opponentList[index].selfTransform.position;
					break;
				}
				else
				{
					countForCheckContiue++;
					if(countForCheckContiue >= opponentList.Length)
					{
						foreach(CharacterBehaviorController character in opponentList)
						{
							if(character.IsAvailableTarget())
							{
								position = character.selfTransform.position;
								break;
							}
						}
						break;
					}
				}
			}
		}

		//Show
		Vector3 scale = CommonMethod.CheckScale(position.y);
		// Scale and depth are derived from the y position, so the effect matches characters
		// standing at that height. The facing is fixed at 1, and this is passed as the listener so
		// ReceiveEffectEvent gets the Fire event.
		int depth = CommonMethod.CheckDepth(position.y);
		_effects[0].Show(position, scale, 1, depth, this);
	}

	private void ShowFieldEffect(Vector3 effectPosition)
	{
		//Show
		Vector3 scale = CommonMethod.CheckScale(effectPosition.y);
		int depth = CommonMethod.CheckDepth(effectPosition.y);
		_effects[1].Show(effectPosition, scale, 1, depth, null);

		// Each Fire event starts its own coroutine, so overlapping fields tick independently.
		StartCoroutine(CheckCollision(effectPosition));
	}

	private IEnumerator CheckCollision(Vector3 effectPosition)
	{
        // Damage is set once when the field appears; later attack changes don't affect its ticks.
        SetSendingData();

        float passedTime = 0;
		float intervalTime = 1;
        // The configured ranges act as half extents. With 200 and 50, the field covers 400 by 100
        // units around its center, widened by each target's half size.
        float halfRangeX = _skillData.effectiveRangeX;
        float halfRangeY = _skillData.effectiveRangeY;
        float rangeCenterX = effectPosition.x;
        float rangeCenterY = effectPosition.y;

        while (true)
        {
			// The opponent list is fetched again on each tick, so characters entering or leaving
			// the field are counted.
			CharacterBehaviorController[] targets = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);

			for(int i=0; i<targets.Length; i++)
			{
				float distanceX = Mathf.Abs(rangeCenterX - targets[i].selfTransform.position.x);
				float distanceY = Mathf.Abs(rangeCenterY - targets[i].selfTransform.position.y);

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

			// The first tick happens at once and then one per second. With fieldContinuanceTime 5,
			// ticks come at 0, 1, 2, 3 and 4 seconds, and the loop breaks after the fifth wait.
			yield return new WaitForSeconds(intervalTime);

			passedTime += intervalTime;
			if(passedTime >= _skillData.fieldContinuanceTime)
			{
				break;
			}
        }
	}

    protected override void EndSkill()
    {
        // Reset so that the next Invoke begins at the first clip.
        _currentAnimation = 0;
        _invokerController.CompleteSkill(_invokerController, skillData.skillId);

        if(_behaviorListener != null)
        {
            _behaviorListener.CompleteSkill(_invokerController, skillData.skillId);
        }
    }

    public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
    {
        // End chains to the next clip or ends the skill, and Effect places the start effect; all
        // other events are ignored.
        switch(evt.eventType)
        {
            case CherryEventType.End:
                PlayAnimation();
                break;

			case CherryEventType.Effect:
				ShowStartEffect();
				break;

            default:
                break;
        }
    }

	/// <summary>
	/// Events come from the start effect, which registered this as its listener in ShowStartEffect;
	/// Fire puts the field at the event's position.
	/// </summary>
	public void ReceiveEffectEvent(CherryAnimationEvent evt, EffectChannelController channel, Transform parent)
	{
		switch(evt.eventType)
		{
			case CherryEventType.Fire :
				//Show
				ShowFieldEffect(evt.position);
				break;
			
			default:
				break;
		}
	}
}
