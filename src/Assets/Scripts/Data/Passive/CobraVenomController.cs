/*
 * Fires a venom projectile at one enemy. Init caches the invoker through BaseInit, fixes targeting
 * to a single enemy, and builds the run and hit effects, a damage InvokerData and a reusable
 * FireData. Invoke stores the target and its components, pauses attacking, stops movement and
 * starts the animation chain. Animation events then drive the skill: Effect shows the run effect,
 * Fire computes the damage and launches the projectile if the target is still valid, and End plays
 * the next clip or completes the skill. The order inside Init matters, because InitFireData reads
 * the sending data and hit effect built just before it.
 */
using UnityEngine;

public sealed class CobraVenomController : BaseSkillController, IAnimationModuleListener
{
	/// <summary>
	/// Offset passed, together with the invoker's position, as the projectile's start point; being
	/// static, it is shared by every instance.
	/// </summary>
	private static Vector2 _startPositionOffset = new Vector2(35f, 125f);
	
	private CobraVenomData _skillData;
	
	/// <summary>
	/// Created with the instance and reused for every shot; ReleaseSelf frees it once.
	/// </summary>
	private FireData _fireData = new FireData();
	
	private void OnDestroy()
	{
		ReleaseSelf();
	}
	
	public override void ReleaseSelf()
	{
		base.ReleaseSelf();
		if (_fireData != null) {
			_fireData.ReleaseSelf();
			_fireData = null;
		}
		_skillData = null;
	}

	public override void Init (CharacterBehaviorController invokerController, ActiveSkillSet skillSet)
	{
		BaseInit(invokerController, skillSet);
		
		InitSkillData();
		InitEffect();
		InitSendingData();
		InitFireData();
	}
	
	private void InitSkillData()
	{
		_skillData = (CobraVenomData)_skillSet.skillData;
		_skillData.invokableTarget = SkillInvokableTarget.Enemy;
		_skillData.effectiveRangeType = SkillEffectiveRangeType.Single;
		// Marks the target as replaceable for whoever reads isAvailableToChangeTarget.
		_isAvailableToChangeTarget = true;
	}
	
	private void InitEffect()
	{
		_effects = new EffectExecuter[2];
		_effects[0] = new EffectExecuter(EffectId.CobraVenomRun, 0f, 0f);
		_effects[1] = new EffectExecuter(EffectId.CobraVenomHit, 0f, 0f);
	}
	
	private void InitSendingData()
	{
		_sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);
		
		float continuanceTime = 1f;
		ConditionEffectData effectData = null;

		// The data's continuanceTime and the local value 1 go in as the third and fourth
		// constructor arguments; the effect value itself is filled in for each shot by
		// SetSendingData.
		effectData = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, _skillData.continuanceTime, continuanceTime);
		// Attaches the data's color, in brightness mode, to the condition.
		ColorEffectData colorData = new ColorEffectData(_skillData.changingColor, SpriteRenderModeType.Brightness);
		effectData.colorData = colorData;
		_sendingData.conditionEffectList.Add(effectData);
		
		_sendingData.damageMotion = true;
		
		if (_skillData.flashEffect) {
			_sendingData.flashEffect = true;
		}
		
		if (_skillData.shakeEffect) {
			_sendingData.shakeEffect = true;
		}
	} 
	
	private void InitFireData()
	{
		_fireData.projectileData = ProjectileDataPool.instance.GetProjectileData(ProjectileType.Arrow);
		_fireData.sendingData = _sendingData;
		_fireData.hitEffect = _effects[1];
		// The projectile passes through targets, does not bounce and may not hit the same target
		// twice.
		_fireData.isPiercing = true;
		_fireData.isBounding = false;
		_fireData.duplicationHit = false;
	}
	
	private void SetSendingData()
	{
		float power = _statusData.totalAtk;
		// Example: totalAtk 100, damageMultiple 1.5 and a 20 percent bonus give 100 * 1.5 * 1.2 =
		// 180, which is stored as -180.
		power *= _skillData.damageMultiple * (1f + _addedPowerPercent * 0.01f);
		// Negated so the CurrentHp change is a loss, unlike the positive values that healing
		// skills send.
		power *= -1f;

		_sendingData.conditionEffectList[0].effectValue = power;
		_sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;
	}
	
	public override void Invoke (Transform target, IBehaviorModuleListener listener)
	{
		_invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
		
		_behaviorListener = listener;
		_currentAnimation = 0;
		_targetTransform = target;
		_targetController = target.GetComponent<CharacterBehaviorController>();
		_targetCollider = target.GetComponent<CharacterController>();
		_targetRenderer = target.GetComponent<EasyMotion2D.SpriteRenderer>();
		_attackModule.Pause();
		_moveModule.Stop();
		
		PlayAnimation();
		
		if (_behaviorListener != null) {
			_behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
		}
	}
	
	private void PlayAnimation()
	{
		if (_currentAnimation < _aniDataArray.Length) {
			int direction = 0;
			// Faces the target by x position; when both share the same x, the current facing from
			// the scale sign is kept.
			if (_invokerTransform.position.x < _targetTransform.position.x) {
				direction = 1;
			} else if (_invokerTransform.position.x > _targetTransform.position.x) {
				direction = -1;
			} else {
				direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
			}
			_invokerController.ChangeDirection(direction);

			_animationModule.Play(_aniDataArray[_currentAnimation], this);
			++_currentAnimation;
		} else {
			EndSkill();
		}
	}
	
	
	private void ShowEffect()
	{
		Vector3 position = _invokerTransform.position;
		Vector3 scale = _invokerTransform.localScale;
		int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
		_effects[0].Show(position, scale, direction, _invokerRenderer.depth - 1);
	}
	
	private void Fire()
	{
		// An invalid target skips the shot, but the animation chain still runs to its end.
		if (_targetController.IsAvailableTarget()) {
			SetSendingData();
			_fireData.SetStartPosition(_invokerTransform.position, _startPositionOffset);
			_fireData.SetDestination(_targetController, FireDestinationType.Center);
			ProjectileManager.instance.Fire(_fireData);
		}
	}
	
	protected override void EndSkill()
	{
		_currentAnimation = 0;
		_invokerController.CompleteSkill(_invokerController, skillData.skillId);
		if (_behaviorListener != null) {
			_behaviorListener.CompleteSkill(_invokerController, skillData.skillId);
		}
	}
	
	public void ReceiveAnimationEvent (CherryAnimationEvent evt, CherryAnimationData aniData)
	{
		switch (evt.eventType) {
		case CherryEventType.End:
			PlayAnimation();
			break;
		case CherryEventType.Effect:
			ShowEffect();
			break;
		case CherryEventType.Fire:
			Fire();
			break;
		}
	}
}
