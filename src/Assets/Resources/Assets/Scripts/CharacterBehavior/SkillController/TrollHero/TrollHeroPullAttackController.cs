/*
 * Runs a troll hero skill that first strikes opponents in a box ahead of the invoker and then
 * drags opponents toward it. Invoke pauses attacking, stops movement and plays the skill's
 * animations in turn; each End event starts the next animation, and the last one ends the skill.
 * An Effect event shows the cast effect. The first Collision event in a cast runs the damage
 * check, which sets _isPulling, so later Collision events run pull checks instead. The pull state
 * (_isPulling, _pullingCount and the pulled list) is reset in both Invoke and EndSkill.
 */
using UnityEngine;
using System.Collections.Generic;

public sealed class TrollHeroPullAttackController : BaseSkillController, IAnimationModuleListener
{
    private TrollHeroPullAttackData _skillData;         // 스킬 데이터
    /// <summary>
    /// Opponents already pulled in this cast, so a second pull check does not move them again.
    /// </summary>
    private List<CharacterBehaviorController> _pullingCharacterList;
    /// <summary>
    /// Counts the pull checks in this cast; only the first two move anyone.
    /// </summary>
    private int _pullingCount;
    /// <summary>
    /// False until the first damage check of the cast; after that, Collision events pull instead of
    /// hit.
    /// </summary>
    private bool _isPulling;

    private void Awake()
    {
        // The list is created once here, not in Init, and is cleared on each cast.
        _pullingCharacterList = new List<CharacterBehaviorController>();
    }

    private void OnDestroy()
    {
        ReleaseSelf();
    }

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();

        // The null check lets ReleaseSelf run more than once, for example when it is called before
        // OnDestroy.
        if (_pullingCharacterList != null)
        {
            _pullingCharacterList.Clear();
            _pullingCharacterList = null;
        }

        _skillData = null;
    }

    public override void Init(CharacterBehaviorController invokerController, ActiveSkillSet skillSet)
    {
        BaseInit(invokerController, skillSet);

        // Order matters: InitSendingData reads stunTime from _skillData, so InitSkillData must run
        // first.
        InitSkillData();
        InitEffect();
        InitSendingData();
    }

    private void InitSkillData()
    {
        _skillData = (TrollHeroPullAttackData)_skillSet.skillData;          // 스킬 데이터 얻기

        _skillData.invokableTarget = SkillInvokableTarget.None;         // 스킬을 실행시킬 것이 없다.
        _skillData.effectiveRangeType = SkillEffectiveRangeType.Around;     // 주변에 영향을 끼치는 스킬
    }

    private void InitEffect()
    {
        _effects = new EffectExecuter[1];
        _effects[0] = new EffectExecuter(EffectId.TrollHeroPullAttackRun, 0f, 0f);
    }

    private void InitSendingData()
    {
        // Index 0 is the HP change and index 1 is the stun. SetSendingData writes to index 0 by
        // position, so this order must hold.
        _sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);

        ConditionEffectData conditionData = null;
        // 상태 변화 (체력)
        conditionData = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0f, 0f);
        _sendingData.conditionEffectList.Add(conditionData);

        // 상태 이상 (스턴)
        conditionData = new ConditionEffectData(ConditionEffectType.Stun, StatusType.None, _skillData.stunTime, 0f);
        _sendingData.conditionEffectList.Add(conditionData);
    }

    private void SetSendingData()
    {
        // 상태 변화 (체력 - _skillData.damageMultiple)
        float damage = _statusData.totalAtk;
        damage *= _skillData.damageMultiple;
        // Negated so the value lowers CurrentHp. For example, totalAtk 100 and damageMultiple 1.5
        // give -150, applied as a constant.
        damage *= -1f;

        _sendingData.conditionEffectList[0].effectValue = damage;
        _sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;
    }

    public override void Invoke(Transform target, IBehaviorModuleListener listener)
    {
        // The invoker is notified here; the listener is notified only after the first animation
        // has started.
        _invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);

        _behaviorListener = listener;

        _currentAnimation = 0;

        // Clears pull state left over from an earlier cast.
        _pullingCount = 0;
        _isPulling = false;
        _pullingCharacterList.Clear();

        _attackModule.Pause();		// 일시정지
        _moveModule.Stop();

        PlayAnimation();

        if (_behaviorListener != null)
        {
            _behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        }
    }

    private void PlayAnimation()
    {
        // _currentAnimation indexes the next animation to play. After the last one, its End event
        // reaches the else branch and ends the skill.
        if (_currentAnimation < _aniDataArray.Length)
        {
            // Facing is applied again before each animation, based on the current x scale.
            int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
            _invokerController.ChangeDirection(direction);

            // Passing this as the listener routes the animation's events back to
            // ReceiveAnimationEvent.
            _animationModule.Play(_aniDataArray[_currentAnimation], this as IAnimationModuleListener);

            _currentAnimation++;
        }
        else
        {
            EndSkill();
        }
    }

    protected override void EndSkill()
    {
        // Resets the animation chain and pull state so the next Invoke starts fresh.
        _currentAnimation = 0;

        _pullingCount = 0;
        _isPulling = false;
        _pullingCharacterList.Clear();

        _invokerController.CompleteSkill(_invokerController, skillData.skillId);

        if (_behaviorListener != null)
        {
            _behaviorListener.CompleteSkill(_invokerController, _skillData.skillId);
        }
    }

    private void ShowEffect()
    {
        Vector3 position = _invokerTransform.position;
        Vector3 scale = _invokerTransform.localScale;
        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);

        // Drawn at the invoker's position and scale, one depth below the invoker's renderer.
        _effects[0].Show(position, scale, direction, _invokerRenderer.depth - 1, null);
    }

    private void ShowHitEffect(CharacterBehaviorController targetController)
    {
        Transform targetTransform = targetController.selfTransform;
        CharacterController targetCollider = targetController.selfCollider;
        EasyMotion2D.SpriteRenderer targetRenderer = targetController.selfRenderer;
        // Picks a hit effect at random. Random.Range on ints excludes the upper bound, so every
        // index can be chosen.
        int effectIndex = Random.Range(0, _attackModule.hitEffects.Length);
        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);

        Vector3 position = targetTransform.position;
        // Lifts the effect to the collider's centre height, scaled by the target's y scale.
        position.y += targetCollider.center.y * targetTransform.localScale.y;

        _attackModule.hitEffects[effectIndex].Show(position, direction, targetRenderer.depth - 1, null);
    }

    private void CheckHitCollision()
    {
        // Set before any test, so the next Collision event goes to CheckPullCollision even if this
        // check hits nobody.
        _isPulling = true;
        // Damage is recomputed from the current attack stat on each hit check.
        SetSendingData();

        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);

        // The box centre is a full effectiveRangeX ahead and the box reaches effectiveRangeX to
        // each side. So it spans from the invoker's x to twice the range ahead: with range 200,
        // direction 1 and x 0, it covers 0 to 400, widened by each target's half size.
        float halfRangeX = _skillData.effectiveRangeX;
        float halfRangeY = _skillData.effectiveRangeY;
        float rangeCenterX = _invokerTransform.position.x + (halfRangeX * direction);
        float rangeCenterY = _invokerTransform.position.y;

        CharacterBehaviorController[] targets = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);

        for (int i = 0; i < targets.Length; i++)
        {
            float distanceX = Mathf.Abs(rangeCenterX - targets[i].selfTransform.position.x);
            float distanceY = Mathf.Abs(rangeCenterY - targets[i].selfTransform.position.y);

            // Box overlap test: a target is out if, on either axis, its centre is farther away
            // than the box half size plus its own half size.
            if (distanceX > halfRangeX + targets[i].halfSizeX
                || distanceY > halfRangeY + targets[i].halfSizeY)
            {
                targets[i] = null;
                continue;
            }

            // Only targets in range that report themselves available get the hit effect and the
            // hit data.
            if (targets[i].IsAvailableTarget())
            {
                ShowHitEffect(targets[i]);

                targets[i].OnHit(_sendingData);
            }

            targets[i] = null;
        }

        targets = null;
    }

    private void CheckPullCollision()
    {
        // Incremented before the test, so the first call uses 1, the second uses 2, and any later
        // call returns at once.
        _pullingCount++;
        if (2 < _pullingCount)
        {
            return;
        }

        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);

        // Each side of the pull box is half the width of the hit box's side.
        float halfRangeX = _skillData.effectiveRangeX * 0.5f;
        float halfRangeY = _skillData.effectiveRangeY;
        float rangeCenterX = _invokerTransform.position.x + (halfRangeX * direction);
        float rangeCenterY = _invokerTransform.position.y;

        // The first pull centres the box 1.5 ranges ahead and the second 0.5 ranges ahead. With
        // range 200, direction 1 and x 0, the boxes span 200 to 400 and then 0 to 200 (plus target
        // half size), so far targets are drawn in first and near ones next.
        if (_pullingCount == 1)
        {
            rangeCenterX += direction * _skillData.effectiveRangeX;
        }

        CharacterBehaviorController[] targets = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);

        for (int i = 0; i < targets.Length; i++)
        {
            float distanceX = Mathf.Abs(rangeCenterX - targets[i].selfTransform.position.x);
            float distanceY = Mathf.Abs(rangeCenterY - targets[i].selfTransform.position.y);

            if (distanceX > halfRangeX + targets[i].halfSizeX
                || distanceY > halfRangeY + targets[i].halfSizeY)
            {
                targets[i] = null;
                continue;
            }

            // A target is pulled at most once per cast, and not while it is using an unbeatable
            // skill.
            if (targets[i].IsAvailableTarget() == true
                && _pullingCharacterList.Contains(targets[i]) == false
                && targets[i].isUnbeatableSkill == false)
            {
                _pullingCharacterList.Add(targets[i]);

                Vector3 movePosition = _invokerTransform.position;					
                // The destination is 150 to 239 units ahead of the invoker (the int Random.Range
                // excludes 240), at the target's own height.
                movePosition.x += direction * Random.Range(150, 240);

                movePosition.y = targets[i].selfTransform.position.y;

				int offsetX = 0;
				// If the destination lies beyond the target, it becomes a point 70 units from the
				// target toward the invoker, clamped so it does not pass the invoker's x (offsetX
				// is 0). So a target is never pushed away. Facing right from x 0 with a roll of
				// 200: a target at 180 gets 110, and a target at 50 gets -20, which is clamped to
				// 0.
				if(0 > direction)
				{
					if(movePosition.x < targets[i].selfTransform.position.x)
					{
						movePosition.x = targets[i].selfTransform.position.x + 70;
						if(movePosition.x > (_invokerTransform.position.x - offsetX))
						{
							movePosition.x = _invokerTransform.position.x - offsetX;
						}
					}
				}
				else
				{
					if(movePosition.x > targets[i].selfTransform.position.x)
					{
						movePosition.x = targets[i].selfTransform.position.x - 70;
						if(movePosition.x < (_invokerTransform.position.x + offsetX))
						{
							movePosition.x = _invokerTransform.position.x + offsetX;
						}
					}
				}

                targets[i].moveModule.Move(movePosition, 2200, MovingDirectionSetting.Default, false, null);
                
								targets[i].moveModule.Resume();
            }

            targets[i] = null;
        }

        targets = null;
    }

    #region Interface

    public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
    {
        // End advances the animation chain and Effect shows the cast effect. Collision hits on the
        // first event of a cast and pulls on later ones. Other event types are ignored.
        switch (evt.eventType)
        {
            case CherryEventType.End:
                PlayAnimation();
                break;

            case CherryEventType.Effect:
                ShowEffect();
                break;

            case CherryEventType.Collision:
				if(true == _isPulling)
				{
					CheckPullCollision();
				}
				else
				{
                	CheckHitCollision();
				}
                break;
        }
    }
    #endregion
}
