/*
 * Drives a skill centred on the caster that needs no target. Init binds the skill data and one
 * effect, and Invoke marks the skill as started, pauses attacking and moving, and plays the first
 * entry of _aniDataArray. After that the animation module calls ReceiveAnimationEvent. An End
 * event steps to the next animation or finishes the skill, an Effect event shows the effect at the
 * invoker, a Flash event may flash the screen, and a Collision event sends OnAttack to opponents.
 * _currentAnimation is the step counter that Invoke, PlayAnimation and EndSkill share.
 */
using UnityEngine;

/// <summary>
/// 투기
/// </summary>
public sealed class CombatReadinessController : BaseSkillController, IAnimationModuleListener
    {
        #region ==================== Private ====================

        /// <summary>
        /// Typed view of _skillSet.skillData, set in InitSkillData and cleared in ReleaseSelf.
        /// Invoke and the event handlers read skillId and flashEffect from it, so Init must run
        /// before them.
        /// </summary>
        CombatReadinessData _skillData;

        #endregion Private

        #region ==================== Unity-Cycle ====================

        /// <summary>
        /// 파괴 시점
        /// </summary>
        void OnDestroy()
        {
            // Goes through the override so that both the base state and _skillData are released
            // when the component is destroyed.
            ReleaseSelf();
        }

        #endregion Unity-Cycle

        #region ==================== Public ====================

        /// <summary>
        /// 개체를 사용하지 않을 때 메모리 해제
        /// </summary>
        public override void ReleaseSelf()
        {
            base.ReleaseSelf();

            _skillData = null;
        }

        /// <summary>
        /// 초기 설정
        /// </summary>
        public override void Init(CharacterBehaviorController invokerController, ActiveSkillSet skillSet)
        {
            // InitSkillData reads _skillSet, so the base fields must be in place before it runs.
            BaseInit(invokerController, skillSet);

            InitSkillData();
            InitEffect();
        }

        /// <summary>
        /// 스킬 정보 안에 있는 데이터들이 변경이 일어날 수 있기 때문에(버프로 인한 사거리 증가 등)
        /// 실행때 필요한 데이터를 갱신해야 된다
        /// A002_JaggedHowlingMoon 참조
        /// </summary>
        void InitSkillData()
        {
            _skillData = (CombatReadinessData)_skillSet.skillData;

            // Fixes targeting to none and the range type to around each time Init runs, whatever
            // the serialized data held.
            _skillData.invokableTarget = SkillInvokableTarget.None;
            _skillData.effectiveRangeType = SkillEffectiveRangeType.Around;
        }

        /// <summary>
        /// 스킬 별 데이터가 다르기 때문에 반드시 재설정해주어야 됨
        /// </summary>
        void InitEffect()
        {
            // appear
            _effects = new EffectExecuter[1];
            //투기
            _effects[0] = new EffectExecuter(EffectId.CombatReadiness, 0f, 0f);
        }

        /// <summary>
        /// 스킬 사용
        /// </summary>
        public override void Invoke(Transform target, IBehaviorModuleListener listener)
        {
            // 상태 정보 갱신
            _invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);

            _behaviorListener = listener;

            // Restarting the counter at zero makes PlayAnimation begin with the first entry of
            // _aniDataArray on every cast.
            _currentAnimation = 0;

            _attackModule.Pause();
            _moveModule.Pause();

            PlayAnimation();

            if (_behaviorListener != null)
            {
                _behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
            }
        }

        #endregion Public

        #region ==================== Private ====================

        /// <summary>
        /// 스킬 순서에 맞춰 애니메이션 재생
        /// </summary>
        void PlayAnimation()
        {
            // Each End event advances one step. With two animations, Invoke plays index 0 (counter
            // 1), the first End plays index 1 (counter 2), and the second End finds 2 not below 2
            // and calls EndSkill.
            if (_currentAnimation < _aniDataArray.Length)
            {
                // Re-applies the facing given by the sign of the x scale before every animation,
                // so the character keeps its current facing.
                int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
                _invokerController.ChangeDirection(direction);

                _animationModule.Play(_aniDataArray[_currentAnimation], this);

                _currentAnimation++;
            }
            else
            {
                EndSkill();
            }
        }

        /// <summary>
        /// 이펙트 출력
        /// </summary>
        void ShowEffect()
        {
            Vector3 effectPosition = _invokerTransform.position;
            Vector3 effectScale = _invokerTransform.localScale;
            int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);

            // Shows the single effect at the invoker's position and scale, one depth step below
            // the invoker's renderer.
            _effects[0].Show(effectPosition, effectScale, direction, _invokerRenderer.depth - 1, null);
        }

        /// <summary>
        /// 충돌 체크
        /// </summary>
        void CheckCollision()
        {
            CharacterBehaviorController[] characterList = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);
            for (int characterIndex = 0; characterIndex < characterList.Length; characterIndex++)
            {
                // There is no distance test: every opponent of the invoker's force that reports
                // itself as an available target gets OnAttack with the invoker's transform.
                if (characterList[characterIndex].IsAvailableTarget())
                {
                    characterList[characterIndex].OnAttack(_invokerTransform);
                }

                characterList[characterIndex] = null;
            }
            characterList = null;
        }

        /// <summary>
        /// 스킬 끝
        /// </summary>
        protected override void EndSkill()
        {
            // Resets the step counter, then reports completion first to the invoker and then to
            // the listener given to Invoke, if there is one.
            _currentAnimation = 0;

            _invokerController.CompleteSkill(_invokerController, skillData.skillId);

            if (_behaviorListener != null)
            {
                _behaviorListener.CompleteSkill(_invokerController, _skillData.skillId);
            }
        }

        #endregion Private

        #region ==================== IAnimationModuleListener ====================

        /// <summary>
        /// 애니메이션 이벤트 수신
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

                case CherryEventType.Flash:
                    // The flash strength here is a fixed 1.2 rather than FLASH_INTENSITY, and the
                    // flash fires only when the data enables flashing.
                    if (_skillData.flashEffect == true)
                    {
                        ImageEffect.instance.ScreenFlash(1.2f);
                    }
                    break;

                case CherryEventType.Collision:
                    CheckCollision();
                    break;
            }
        }

        #endregion IAnimationModuleListener
    }
