/*
 * A targeted melee skill that teleports the invoker behind one enemy, plays the invoker's
 * animation sequence, and on the clip's Collision event deals attack-scaled damage with a 3-second
 * stun and a push away from the invoker. Init must run first. It binds the skill data, builds the
 * two effects, and builds the reusable InvokerData whose damage and push are rewritten on every
 * hit. Invoke reads the target's components and asks the move module to teleport, passing this as
 * the listener. CompleteMove then turns the invoker toward the target and starts the first clip.
 * Each End event plays the next clip until the array runs out, and EndSkill then reports
 * completion to the invoker and the listener.
 */
using UnityEngine;
using EasyMotion2D;

public sealed class OrcHeroWizardKnockBackController : BaseSkillController, IAnimationModuleListener, IBehaviorModuleListener
{
	/// <summary>
	/// Cast from the skill set in InitSkillData and nulled in ReleaseSelf.
	/// </summary>
	private OrcHeroWizardKnockBackData _skillData;

	public OrcHeroWizardKnockBackController()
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
		// The cast expects the skill set to carry this exact data type; any other type throws
		// InvalidCastException here. The target rules are forced to a single enemy whatever the
		// data held.
		_skillData = (OrcHeroWizardKnockBackData)_skillSet.skillData;
		_skillData.invokableTarget = SkillInvokableTarget.Enemy;
		_skillData.effectiveRangeType = SkillEffectiveRangeType.Single;
	}

	private void InitEffect()
	{
		// Index 0 is the run effect that ShowEffect draws on the invoker; index 1 is the hit
		// effect that ShowHitEffect draws on the target.
		_effects = new EffectExecuter[2];
		_effects[0] = new EffectExecuter(EffectId.OrcHeroWizardKnockBackRun, 0, 0);
		_effects[1] = new EffectExecuter(EffectId.SwordCriHit, 0, 0);
	}

	private void InitSendingData()
	{
		_sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);

		ConditionEffectData effectData = null;

		// Hit Euffect
		effectData = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0, 0);
		// Order matters: SetSendingData writes the damage into index 0, so the stun must stay at
		// index 1.
		_sendingData.conditionEffectList.Add(effectData);

		float stunTime = 3f;

		// Stun Euffect
		effectData = new ConditionEffectData(ConditionEffectType.Stun, StatusType.None, stunTime, 0);
		_sendingData.conditionEffectList.Add(effectData);

		// The push is enabled once here; its signed distance is set on each hit by SetSendingData.
		_sendingData.pushing = true;
	}

	private void SetSendingData()
	{
		// hit
		float power = _statusData.totalAtk;
		// Damage is attack times the multiplier, negated so that it lowers CurrentHp. For example,
		// totalAtk 200 and damageMultiple 1.5 give -300.
		power *= _skillData.damageMultiple;
		power *= -1;
		_sendingData.conditionEffectList[0].effectValue = power;
		_sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;

		// The push sign follows the side the target is on. An invoker at x 100 and a target at x
		// 250 give hitDir 1 and a pushingDistance of 150. When the x values are equal, the
		// invoker's facing from its scale decides.
		int hitDir = 0;
		if (_invokerTransform.position.x < _targetTransform.position.x)
		{
			hitDir = 1;
		}
		else if (_invokerTransform.position.x > _targetTransform.position.x)
		{
			hitDir = -1;
		}
		else
		{
			hitDir = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
		}

		_sendingData.pushingDistance = 150 * hitDir;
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

		// Auto attacks are paused and movement stopped so neither competes with the teleport and
		// the animation chain.
		_attackModule.Pause();
		_moveModule.Stop();

		Vector3 position = GetPosition();

		// The facing after the teleport points from the landing spot toward the target; when the x
		// values are equal, the target's own facing is used.
		int dir = 0;
		if (position.x < _targetTransform.position.x)
		{
			dir = 1;
		}
		else if (position.x > _targetTransform.position.x)
		{
			dir = -1;
		}
		else
		{
			dir = CommonMethod.CheckDirection(_targetTransform.localScale.x);
		}

		// No clip starts here; the first clip plays from CompleteMove once the move module reports
		// the teleport done.
		_moveModule.Teleport(position, dir, this);

		if (_behaviorListener != null)
		{
			_behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
		}
	}

	private Vector3 GetPosition()
	{
		// The landing spot is 100 units behind the target, opposite its facing. A target at x 500
		// facing right (dir 1) gives x 400.
		Vector3 position = _targetController.selfTransform.position;
		int dir = CommonMethod.CheckDirection(_targetController.selfTransform.localScale.x);
		position.x += 100 * -dir;

		// Outside battle-direction mode, and only while the invoker's collider is enabled, the
		// spot is clamped to the camera. Because limitLength is -20, the bounds sit 20 units
		// inside each edge: with camera x 0 and width 1280, x is kept within 20..1260.
		if (!GameManager.instance.isBattleDirection && _invokerController.selfCollider != null && _invokerController.selfCollider.enabled)
		{
			float limitLength = -20;
			float xStart = CameraUtil.instance.CurrentPositionX() - limitLength;
			float end = CameraUtil.instance.CurrentPositionX() + CameraUtil.instance.screenWidth + limitLength;
			if (position.x < xStart)
			{
				position.x = xStart;
			}
			else if (position.x > end)
			{
				position.x = end;
			}
		}

		return position;
	}

	private void PlayAnimation()
	{
		// _currentAnimation indexes the next clip to play; once it reaches the array length, the
		// skill ends.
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

	private void ShowEffect()
	{
		Vector3 position = _invokerTransform.position;
		Vector3 scale = _invokerTransform.localScale;
		int dir = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
		// Drawn one depth step behind the invoker's renderer, using the invoker's scale and
		// facing.
		_effects[0].Show(position, scale, dir, _invokerRenderer.depth - 1, null);
	}

	private void ShowHitEffect()
	{
		if (_skillData.flashEffect)
		{
			ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
		}

		if (_skillData.shakeEffect)
		{
			ImageEffect.instance.ScreenShaken(12);
		}

		int dir = CommonMethod.CheckDirection(_invokerTransform.localScale.x);

		Vector3 position = _targetTransform.position;
		// Lifted from the target's pivot to its collider center, scaled by the target's vertical
		// scale.
		position.y += _targetCollider.center.y * _targetTransform.localScale.y;
		_effects[1].Show(position, dir, _targetRenderer.depth - 1, null);
	}

	private void CheckCollision()
	{
		// Damage and push direction are recomputed at hit time, so they use the current attack
		// value and positions.
		SetSendingData();

		int invokerDir = CommonMethod.CheckDirection(_invokerTransform.localScale.x);

		// The hit box reaches forward from the invoker's center along its facing. With halfSizeX
		// 40 and invokingRange 60, the length is 100, so the box is centered 50 ahead and spans
		// from the invoker's center to 100 ahead.
		float length = _invokerController.halfSizeX + _skillData.invokingRange;
		float halfLength = length * 0.5f;
		float halfHeight = _invokerController.halfSizeY + 10;

		float rangeCenterX = _invokerTransform.position.x + halfLength * invokerDir;
		float rangeCenterY = _invokerTransform.position.y;

		float distanceX = Mathf.Abs(rangeCenterX - _targetTransform.position.x);
		float distanceY = Mathf.Abs(rangeCenterY - _targetTransform.position.y);

		// An axis-by-axis overlap test between the box and the target's half sizes; a miss returns
		// without any effect.
		if (distanceX > halfLength + _targetController.halfSizeX || distanceY > halfHeight + _targetController.halfSizeY)
		{
			return;
		}
		else
		{
			// The hit effect and OnHit happen only if the target is still available.
			if (_targetController.IsAvailableTarget())
			{
                ShowHitEffect();
                _targetController.OnHit(_sendingData);
            }
		}
	}

	protected override void EndSkill()
	{
		// Reset so that the next Invoke starts from the first clip.
		_currentAnimation = 0;
		_invokerController.CompleteSkill(_invokerController, skillData.skillId);

		if (_behaviorListener != null)
		{
			_behaviorListener.CompleteSkill(_invokerController, skillData.skillId);
		}
	}

	/// <summary>
	/// Events from the playing clip drive the skill: End chains to the next clip, Effect shows the
	/// run effect, and Collision resolves the hit. All other events are ignored.
	/// </summary>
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

			case CherryEventType.Collision:
				CheckCollision();
				break;

			default:
				break;
		}
	}

	/// <summary>
	/// Called by the move module after the teleport. If the invoker faces away from the target it
	/// is flipped; when the x values are equal, its facing is kept.
	/// </summary>
	public void CompleteMove(CharacterBehaviorController moverController)
	{
		float invokerX = _invokerController.selfTransform.position.x;
		float targetX = _targetController.selfTransform.position.x;
		int dir = CommonMethod.CheckDirection(_invokerController.selfTransform.localScale.x);

		if (invokerX < targetX)
		{
			if (dir < 0)
			{
				_invokerController.ChangeDirection(-dir);
			}
		}
		else if (invokerX > targetX)
		{
			if (dir > 0)
			{
				_invokerController.ChangeDirection(-dir);
			}
		}

		PlayAnimation();
	}

	/// <summary>
	/// The remaining behavior-listener callbacks are empty; only CompleteMove does work here.
	/// </summary>
	public void CompleteOneAttack(CharacterBehaviorController invokerController) { }

	public void OnOneAttaking(CharacterBehaviorController invokerController) { }

	public void CompleteHit(CharacterBehaviorController hittedController) { }

	public void CompleteAppear(CharacterBehaviorController selfController) { }

	public void CompleteSkill(CharacterBehaviorController invokerController, SkillId skillId) { }

	public void StartSkill(CharacterBehaviorController invokerController, SkillId skillId, int skillEntryNumber, bool isUnbeatable) { }

	public void CancelBehavior(CharacterBehaviorController invokerController, ConditionType condition) { }

	public void ChangeCondition(ConditionType condition) { }
}
