/*
 * Applies incoming attack and support effects to one character and reverts them when their buffs
 * end. Hit walks an invoker's condition effects and filters them through the death,
 * invulnerability, anti-effect and anti-stun flags. Timed effects are registered with the sibling
 * BuffModule, which later calls NotifyBuffFinished to undo them. Instant stat changes go through
 * ProcessStatusEffect, which handles damage, healing, death bookkeeping, drain feedback and
 * passive abilities that depend on HP. Hit can also play a random hit animation, pausing attack
 * and movement until ReceiveAnimationEvent resumes them, and can start the PushBody knockback
 * coroutine. Init must run after Awake and before any hit that plays a damage motion.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EasyMotion2D;

/// <summary>
/// Passes itself as the listener to AnimationModule.Play, so the end of a hit clip comes back
/// through ReceiveAnimationEvent.
/// </summary>
public sealed class HitModule : MonoBehaviour, IAnimationModuleListener {
  private CherryAnimationData[] _hitAniData;
  private CharacterBehaviorController _selfController;
  private IBehaviorModuleListener _behaviorListener;
  private Transform _selfTransform;
  private AnimationModule _animationModule;
  private AttackModule _attackModule;
  private MoveModule _moveModule;
  private BuffModule _buffModule;
  private StatusData _statusData;
  private HPBar _hpBar;
  /// <summary>
  /// Blocks only hits whose invoker type is Attacking; support effects still land. An UnBeatable
  /// effect sets it and the end of that buff clears it.
  /// </summary>
  private bool _isUnbeatable;
  /// <summary>
  /// While set, attacking invokers apply only instant Status effects, and other non-support
  /// invokers apply nothing.
  /// </summary>
  private bool _isAntiEffect;
  private bool _isAntiStun;
  /// <summary>
  /// Extra damage in percent, so 20 scales incoming damage by 1.2. An AdditionalDamage effect sets
  /// it and it returns to 0 when that buff ends.
  /// </summary>
  private float _additionalDamagePercent;

#region Getter & Setter
  public StatusData statusData {
    set { _statusData = value; }
  }
  public HPBar hpBar {
    set { _hpBar = value; }
  }
  public bool isUnbeatable {
    get { return _isUnbeatable; }
    set { _isUnbeatable = value; }
  }
  public bool isAntiEffect {
    get { return _isAntiEffect; }
    set { _isAntiEffect = value; }
  }
  public bool isAntiStun {
    get { return _isAntiStun; }
    set { _isAntiStun = value; }
  }
  /// <summary>
  /// Hit also replaces this with its listener argument; on death the most recently stored listener
  /// is notified.
  /// </summary>
  public IBehaviorModuleListener behaviorListerner {
    set { _behaviorListener = value; }
  }
#endregion
#region Unity Methods
  /// <summary>
  /// The module sits on a child object: attack, move and buff modules are looked up on the same
  /// object, while the animation module and controller come from the parent transform.
  /// </summary>
  private void Awake() {
    _selfTransform = transform.parent;
    _attackModule = transform.GetComponent<AttackModule>();
    _moveModule = transform.GetComponent<MoveModule>();
    _buffModule = transform.GetComponent<BuffModule>();
    _animationModule = _selfTransform.GetComponent<AnimationModule>();
    _selfController = _selfTransform.GetComponent<CharacterBehaviorController>();
  }

  private void OnDestroy() {
    ReleaseSelf();
  }
#endregion
  /// <summary>
  /// Stops any running PushBody coroutine before dropping references, so no queued step touches the
  /// cleared transform.
  /// </summary>
  public void ReleaseSelf() {
    StopAllCoroutines();

    _selfTransform = null;
    _selfController = null;
    _hitAniData = null;
    _behaviorListener = null;
    _animationModule = null;
    _attackModule = null;
    _moveModule = null;
    _buffModule = null;
    _statusData = null;
    _hpBar = null;
  }

  /// <summary>
  /// Registers each hit clip with the animation module so Hit can later play one by index.
  /// </summary>
  public void Init(CharacterModuleData moduleData) {
    _hitAniData = moduleData.hitAnimations;

    for(int i = 0; i < _hitAniData.Length; i++) {
      _animationModule.AddClip(_hitAniData[i]);
    }
  }

  public void StopAllBuff() {
    _buffModule.RemoveAllBuff();
    _buffModule.StopPassiveBuff();
  }

  // 공격받음 start
  public void Hit(InvokerData hitterData, IBehaviorModuleListener listener) {
    // 죽었다면 실행 X
    if(_selfController.currentCondition == ConditionType.Died) return;
    // 무적 상태 || 디버그용 무적 설정 + 공격 데미지이면 실행 X
    if(_isUnbeatable ||
        (CheatSetting.unbeatable && (int) _selfController.belongForceType == 0)) {
      // Even when invulnerable, non-attacking invokers (for example support) fall through and
      // apply their effects.
      if(hitterData.type == InvokerDataType.Attacking) {
        return;
      }
    }
    // Stored so that a death caused later in this hit can be reported to this listener.
    _behaviorListener = listener;
    // 조건부 효과 리스트
    List<ConditionEffectData> effectList = hitterData.conditionEffectList;
    // 조건부 효과 순차 확인
    foreach(ConditionEffectData data in effectList) {
      // 공격 도중 죽었다면 실행 X
      if(_selfController.currentCondition == ConditionType.Died) return;
      // 발동 되지 않은 조건부 효과이면 실행 X
      if(!data.isActivated) continue;
      // 효과 예외처리: 상태이상 방어 상태 && 공격 데미지이면 실행 X
      if(_isAntiEffect &&
          hitterData.type == InvokerDataType.Attacking) {
        //단발형이고 스탯 변화 효과이면 실행 O
        if(data.isInstant &&
            data.effectType == ConditionEffectType.Status) {
          ProcessStatusEffect(data.targetStatus, data.effectValue, data.valueType,
              hitterData.critical, hitterData.invokerController,
              data.feedBackEffectDataList, hitterData.feedBackData);
          continue;
        }
        else {
          continue;
        }
      }
      // 효과 예외처리: 상태이상 방어 상태 && 서포트가 아니면 실행 X
      else if(_isAntiEffect &&
          hitterData.type != InvokerDataType.Support) {
        // Attacking invokers were handled above, so this skips every remaining non-support invoker
        // while anti-effect is active.
        continue;
      }
      // 지속형 효과이면 실행 O
      if(!data.isInstant) {
#region Condition Effect or Instant State Effect
        // Cases set the runtime flag for the effect; types with no case here, such as Status, are
        // only registered with the buff module below.
        switch(data.effectType) {
          case ConditionEffectType.Stun:
            if(_isAntiStun) {
              // This continue moves to the next effect in the foreach, so a resisted stun is also
              // not registered as a buff.
              continue;
            }
            _selfController.ChangeCondition(ConditionType.Stun);
            break;
          case ConditionEffectType.AntiEffect:
            _isAntiEffect = true;
            break;
          case ConditionEffectType.UnBeatable:
            _isUnbeatable = true;
            break;
          case ConditionEffectType.Invisible:
            _selfController.isInvisible = true;
            // The additive render mode is undone in NotifyBuffFinished by re-applying the
            // controller's current color and render mode.
            _selfController.selfRenderer.renderMode = Values.RenderModeAdditive;
            break;
          case ConditionEffectType.AdditionalDamage:
            _additionalDamagePercent = data.effectValue;
            break;
          case ConditionEffectType.ForcedTarget:
            _selfController.isForcedTarget = true;
            break;
        }
        // The buff module owns the duration and calls NotifyBuffFinished with this data when it
        // expires.
        _buffModule.AddEffect(hitterData, data);
#endregion
      }else {
        // Instant effects change stats at once and are not tracked as buffs.
        ProcessStatusEffect(data.targetStatus, data.effectValue, data.valueType,
            hitterData.critical, hitterData.invokerController,
            data.feedBackEffectDataList, hitterData.feedBackData);
      }
    } // 조건부 효과 순차 확인 
    // A character that cannot act still takes the critical screen effects but gets no hit
    // animation and keeps its modules unpaused.
    if(hitterData.damageMotion) {
      if(!_selfController.cannotAction) {
        // The integer overload excludes the upper bound, so any hit clip index from 0 to Length -
        // 1 can be chosen.
        int aniIndex = Random.Range(0, _hitAniData.Length);
        _attackModule.Pause();
        _moveModule.Pause();
        _animationModule.Play(_hitAniData[aniIndex], this);
      }
      if(hitterData.critical) {
        ImageEffect.instance.ScreenFlash(0.4F);
        ImageEffect.instance.ScreenShaken(4);
      }
    }
    if(hitterData.pushing) {
      // Stopping by name first means a new push replaces one still in progress instead of running
      // alongside it.
      StopCoroutine("PushBody");
      StartCoroutine("PushBody",hitterData.pushingDistance);
    }
  }

  /// <summary>
  /// Reverses what Hit set for the expired effect; a dead character keeps its state unchanged.
  /// </summary>
  public void NotifyBuffFinished(BuffEffectData buffData) {
    // 죽었다면 실행 X
    if(_selfController.currentCondition == ConditionType.Died) return;
    switch(buffData.conditionEffectType) {
      case ConditionEffectType.Status:
        // A restorable status buff is undone by applying the negated value through the normal
        // path, without critical or feedback, so a +10 attack buff ends with -10.
        if(buffData.isRestorable) {
          ProcessStatusEffect(buffData.targetStatus, - buffData.effectValue,
              buffData.valueType, false, buffData.hitterController, null, null);
        }
        break;
      case ConditionEffectType.Stun:
        _selfController.ChangeCondition(ConditionType.Standby);
        break;
      case ConditionEffectType.AntiEffect:
        _isAntiEffect = false;
        break;
      case ConditionEffectType.UnBeatable:
        _isUnbeatable = false;
        break;
      case ConditionEffectType.Invisible:
        _selfController.isInvisible = false;
        _selfController.ChangeColor(_selfController.currentColor, _selfController.renderModeType);
        break;
      case ConditionEffectType.AdditionalDamage:
        _additionalDamagePercent = 0;
        break;
      case ConditionEffectType.ForcedTarget:
        _selfController.isForcedTarget = false;
        break;
    }
  }

  /// <summary>
  /// Shorthand that always shows the HP bar when updating it.
  /// </summary>
  public void ProcessStatusEffect(StatusType statusType, float effectValue,
      ApplicationValueType valueType, bool isCritical,
      CharacterBehaviorController hitter,
      List<FeedBackEffectData> feedbackEffectDataList,
      InvokerData feedBackData) {
    ProcessStatusEffect(statusType, effectValue, valueType,
        isCritical, true, hitter, feedbackEffectDataList, feedBackData);
  }

  /// <summary>
  /// Applies one stat change; for CurrentHp a negative value is damage and any other value is
  /// healing. Every path that reaches the end re-checks HP-based passive abilities and may send
  /// drain feedback to the hitter.
  /// </summary>
  public void ProcessStatusEffect(StatusType statusType, float effectValue,
      ApplicationValueType valueType, bool isCritical, bool isShowHpBar,
      CharacterBehaviorController hitter,
      List<FeedBackEffectData> feedbackEffectDataList,
      InvokerData feedBackData) {
    // Set only when a DrainBlood amount was written into the feedback data, which decides whether
    // the hitter gets OnFeedback.
    bool isOn = false;
    switch(statusType) {
      case StatusType.CurrentHp:
#region Current Hp        
        if(0 > effectValue) {  // 체력 감소
          // Example: -100 with a 20 percent bonus gives -120 after truncation; with 30 total
          // defense it becomes -90.
          int minusEffectValue = (int) (effectValue * (1 + _additionalDamagePercent * 0.01F));
          int totalDef = _statusData.totalDef;
          minusEffectValue += totalDef;
          // Defense can cancel the whole hit, for example -90 + 150 = 60, which is replaced by -1
          // so every damaging hit costs at least 1 HP.
          if(0 <= minusEffectValue) {
            minusEffectValue = -1; // 최소 데미지 1
          }
          // The text shows the normal damage even when the cheat below replaces it with a lethal
          // amount.
          _selfController.gameSceneManager.ShowDemageText(minusEffectValue, _selfController, _hpBar, isCritical);
          if(CheatSetting.oneShotOneKill && _selfController.characterData.isBoss) {
            minusEffectValue = -10000000;
          }
          _statusData.currentHp += minusEffectValue;
          // HP is floored at 30 percent of current-level max HP, for example 300 of 1000. Reaching
          // it switches to Standby, starts the stage manager's escape, and returns early, which
          // skips death checks, the HP bar update, blink, passive checks and feedback.
          if(_selfController.characterType == CharacterType.Ariana_Boss) { //아리안 30%
            int criticalHp = (int) (_statusData.currentLevelMaxHp * 0.3F);
            if(_statusData.currentHp <= criticalHp) {
              _statusData.currentHp = criticalHp;
              _selfController.ChangeCondition(ConditionType.Standby);
              _selfController.stageManager.ArianaRunRunRun(_selfController);
              return;
            }
          } else if(_selfController.characterType == CharacterType.Oculus
              && GameManager.instance.currentGameStage.isBoss == false) { //오쿨루스 30%
            // Oculus uses the same 30 percent floor, but only when the current stage is not a boss
            // stage.
            int cricialHp = (int) (_statusData.currentLevelMaxHp * 0.3F);
            if(_statusData.currentHp <= cricialHp) {
              _statusData.currentHp = cricialHp;
              _selfController.ChangeCondition(ConditionType.Standby);
              _selfController.stageManager.OcurusRunRunRun(_selfController);
              return;
            }
          } 

#region Mercenary Pocket
          // Currency pop-ups appear only for opponents of the mercenary side outside the prologue,
          // outside battle direction, and never for bosses.
          if(_selfController.IsOpponent(DRBelongForceType.Mercenary)
              && GameManager.instance.currentGameStage.isPrologue == false
              && GameManager.instance.isBattleDirection == false
              && _selfController.characterData.isBoss == false) {
            // A roll below 40 out of 1000 gives a 4 percent drop chance; below 2 (0.2 percent) the
            // drop is 1 Sefirah instead of gold.
            int chance = Random.Range(0, 1000);
            if(chance < 40) {
              CurrencyType currencyType = CurrencyType.Gold;
              int value = 1;
              if(chance < 2) {
                currencyType = CurrencyType.Sefirah;
              }else {
                int begin = GameManager.instance.stageLevel;
                int end = begin + 1;
                int interval = 1;
                // With integer bounds the top is exclusive, so gold is 1 to stageLevel inclusive
                // when stageLevel is at least 1; stage level 5 gives 1 to 5.
                value = Random.Range(interval, end);
              }
              _selfController.gameSceneManager.ShowBoundingText(currencyType, value, _selfController);
            }
          }
#endregion Mercenary Pocket

          // Death is decided after the escape floors above, so Ariana and Oculus never die through
          // this path while their floor applies.
          if(0 >= _statusData.currentHp) {
            _selfController.ChangeCondition(ConditionType.Died);
            if(_behaviorListener != null) {
              _behaviorListener.ChangeCondition(ConditionType.Died);
            }
            // Kill statistics and achievements count only characters that are not friendly to the
            // mercenary side.
            if(_selfController.IsFriendly(DRBelongForceType.Mercenary) == false) {
              int killNum = 1;
              GameManager.instance.commonSaveData._monsterKill += killNum;

              AchievementManager.instance.CheckMonsterKillCount();

              // The per-stage kill count and arena achievement update only when the scene has a
              // kill counter display.
              if(_selfController.gameSceneManager.MonsterKillCount != null) {
                killNum = 1;
                GameManager.instance.StageMonsterKillNum += killNum;
                _selfController.gameSceneManager.MonsterKillCount.SetKillCount(GameManager.instance.StageMonsterKillNum);

                AchievementManager.instance.CheckArena02KillCount(GameManager.instance.StageMonsterKillNum);
              }
            }
            // Bosses also add to their own kill counter, chosen by character type, before the boss
            // achievement check.
            if(_selfController.characterData.isBoss) {
              int killNum = 1;              
              switch(_selfController.characterType) {
                case CharacterType.Orc_Hero:
                  GameManager.instance.commonSaveData._kalrieonKill += killNum;
                  break;
                case CharacterType.Bomb_Goblin:
                  GameManager.instance.commonSaveData._raumKill += killNum;
                  break;
                case CharacterType.Orc_Hero_Wizard:
                  GameManager.instance.commonSaveData._sanguisKill += killNum;
                  break;
                case CharacterType.Troll_Hero:
                  GameManager.instance.commonSaveData._labolsKill += killNum;
                  break;
                case CharacterType.Stone_Golem:
                  GameManager.instance.commonSaveData._hauresKill += killNum;
                  break;
                case CharacterType.Skeleton_Hero:
                  GameManager.instance.commonSaveData._astarothKill += killNum;
                  break;
                case CharacterType.Oculus:
                  GameManager.instance.commonSaveData._oculusKill += killNum;
                  break;
                case CharacterType.Inanna:
                  GameManager.instance.commonSaveData._inannaKill += killNum;
                  break;
              }
              AchievementManager.instance.CheckBossKillCount(_selfController.characterType);

            }
          }
          // Only when feedback effects exist; feedBackData must then be non-null because its
          // condition list is read.
          if((null != feedbackEffectDataList) && (1 <= feedbackEffectDataList.Count)) { //예외처리 구간
            ConditionEffectData feedbackCondition = null;
            // Every CurrentHp status effect in the feedback data is reset to 0, and the last one
            // found collects the drain totals below.
            foreach(ConditionEffectData effectData in feedBackData.conditionEffectList) {
              if(ConditionEffectType.Status == effectData.effectType &&
                  StatusType.CurrentHp == effectData.targetStatus) {
                effectData.effectValue = 0f;
                feedbackCondition = effectData;
              }
            }
            foreach(FeedBackEffectData feedbackEffectData in feedbackEffectDataList) {
              if(!feedbackEffectData.isActivated) {
                continue;
              }
              FeedBackEffectType feedbackEffectType = feedbackEffectData.type;
              if(feedbackEffectType != FeedBackEffectType.DrainBlood) {
                continue;
              }
              float resultFeedbackEffectValue = 0f;
              if(ApplicationValueType.Percent == feedbackEffectData.valueType) {
                // minusEffectValue is negative, so this yields healing, for example -90 damage
                // with 10 percent drain gives 9. It uses the value after minimum damage and the
                // cheat override.
                resultFeedbackEffectValue = -(minusEffectValue * (feedbackEffectData.effectValue * 0.01F));
              } else if(ApplicationValueType.Constant == feedbackEffectData.valueType) {
                resultFeedbackEffectValue = feedbackEffectData.effectValue;
              }
              // Without a CurrentHp status effect in the feedback data, drain is computed but
              // discarded and no feedback is sent.
              if(null != feedbackCondition) {
                feedbackCondition.effectValue += resultFeedbackEffectValue;
                isOn = true;
              }
            }
          }
          // Blinks the sprite between this grey and the controller's current color on every
          // damaging hit that was not stopped by an escape floor.
          Color originalColor = new Color(0.6F, 0.6F, 0.6F, 0F);
          BlinkData blinkData = new BlinkData(_selfTransform.GetComponent<EasyMotion2D.SpriteRenderer>(),
              0.1F, originalColor, _selfController.currentColor, true, _selfController);
          ImageEffect.instance.Blink(blinkData);
        } else {  // 체력 회복
          // Example with max 1000: at 900 healing 200 shows 100 here, then HP clamps to 1000 and
          // the second text is skipped. At full HP no text appears at all.
          if(_statusData.currentHp + (int) effectValue > _statusData.totalMaxHp
              && _statusData.currentHp != _statusData.totalMaxHp) {
            _selfController.gameSceneManager.ShowDemageText((_statusData.totalMaxHp - _statusData.currentHp),
                _selfController, _hpBar, false);
          }
          _statusData.currentHp += (int) effectValue;
          if(_statusData.currentHp > _statusData.totalMaxHp) {
            _statusData.currentHp = _statusData.totalMaxHp;
          } 
          // Ordinary heals that leave HP below max show the full heal amount, for example 950 + 20
          // shows 20.
          if(_statusData.currentHp != _statusData.totalMaxHp) {
            _selfController.gameSceneManager.ShowDemageText((int) effectValue, _selfController, _hpBar, false);
          }
        }
        // Damage may push HP below zero; it is stored as 0 after the death check above.
        if(_statusData.currentHp < 0) {
          _statusData.currentHp = 0;
        }
        // The bar is left untouched during battle direction or when no bar was assigned.
        if(GameManager.instance.isBattleDirection == false && _hpBar != null) {
          _hpBar.UpdateValue((float) _statusData.currentHp, isShowHpBar);
        }
#endregion
        break;
      case StatusType.MaxHp:
#region MaxHp Buff
        // Each stat buff adds to either a constant or a percent accumulator, truncating the value
        // to int, so 2.7 adds 2.
        if(valueType == ApplicationValueType.Constant) {
          _statusData.activeConstantMaxHp += (int) effectValue;
        } else if(valueType == ApplicationValueType.Percent) {
          _statusData.activePercentMaxHp += (int) effectValue;
        }
        // When a lowered max HP falls below current HP, current HP is cut to the new total.
        if(_statusData.currentHp > _statusData.totalMaxHp) {
          _statusData.currentHp = _statusData.totalMaxHp;
        }
        break;
#endregion
      case StatusType.Attack:
#region Attack Buff
        if(valueType == ApplicationValueType.Constant) {
          _statusData.activeConstantAtk += (int) effectValue;
        } else if(valueType == ApplicationValueType.Percent) {
          _statusData.activePercentAtk += (int) effectValue;
        }
        break;
#endregion
      case StatusType.AttackSpeed:
#region Speed Buff
        if(valueType == ApplicationValueType.Constant) {
          _statusData.activeConstantSpd += (int) effectValue;
        } else if(valueType == ApplicationValueType.Percent) {
          _statusData.activePercentSpd += (int) effectValue;
        }
        break;
#endregion
      case StatusType.Defense:
#region Defense Buff
        if(valueType == ApplicationValueType.Constant) {
          _statusData.activeConstantDef += (int) effectValue;
        } else if(valueType == ApplicationValueType.Percent) {
          _statusData.activePercentDef += (int) effectValue;
        }
        break;
#endregion
      case StatusType.Range:
#region Range Buff
        if(valueType == ApplicationValueType.Constant) {
          _statusData.activeConstantRange += (int) effectValue;
        } else if(valueType == ApplicationValueType.Percent) {
          _statusData.activePercentRange += (int) effectValue;
        }
        break;
#endregion
      case StatusType.MovingSpeed:
#region Moving Buff
        if(valueType == ApplicationValueType.Constant) {
          _statusData.activeConstantMov += (int) effectValue;
        } else if(valueType == ApplicationValueType.Percent) {
          _statusData.activePercentMov += (int) effectValue;
        }
        // The move module keeps its own speed, so the new total is copied to it at once.
        _moveModule.movingSpeed = _statusData.totalMov;
        break;
#endregion
      case StatusType.CriticalChance:
#region CriticalChance Buff
        if(valueType == ApplicationValueType.Constant) {
          _statusData.activeConstantCri += (int) effectValue;
        } else if(valueType == ApplicationValueType.Percent) {
          _statusData.activePercentCri += (int) effectValue;
        }
        break;
#endregion
    }
    // Runs after stat and HP changes so HP-threshold passive abilities see the new values.
    CheckConditionalAbility();
    // hitter must be non-null here; isOn can only be set on the damage path.
    if(isOn)
      hitter.OnFeedback(feedBackData);
  }
  // Private Method
  IEnumerator PushBody(float pushingDistance) {
    // Knockback along x only. The base speed is 1000 units per second in 0.01 second steps, so 10
    // units per step, and the sign of pushingDistance gives the direction.
    int defaultSpeed = 1000;
    float interval = 0.01F;
    float totalMovingDistance = 0f;
    float defaultMovingDistance = Mathf.Abs(pushingDistance);
    float direction = 1f;
    if(0 > pushingDistance) {
      direction = -1f;
    }
    // Larger bodies travel shorter and slower: L and XL go 80 percent of the distance at 600 per
    // second, XXL 60 percent at 400, and XXXL or WolfRider are not moved.
    switch(_selfController.characterData.size) {
      case ObjectSizeType.L:
      case ObjectSizeType.XL:
        defaultMovingDistance *= 0.8F;
        defaultSpeed = (int) (defaultSpeed * 0.6F);
        break;
      case ObjectSizeType.XXL:
        defaultMovingDistance *= 0.6F;
        defaultSpeed = (int) (defaultSpeed * 0.4F);
        break;
      case ObjectSizeType.XXXL:
      case ObjectSizeType.WolfRider:
        defaultMovingDistance *= 0F;
        break;
    }
    // A zero distance, from the argument or from size, ends the coroutine without moving.
    if(0 < defaultMovingDistance) {
      while(true) {
        int movingSpeed = defaultSpeed;
        // The push slows in stages. For a distance of 100 at full speed, steps are 10 units up to
        // a total of 60, then 6 until past 70, 4 until past 90, then 2 until the total reaches
        // 100.
        if(totalMovingDistance > defaultMovingDistance * 0.9F) {
          movingSpeed = (int) (movingSpeed * 0.2F);
        } else if(totalMovingDistance > defaultMovingDistance * 0.7F) {
          movingSpeed = (int) (movingSpeed * 0.4F);
        } else if(totalMovingDistance > defaultMovingDistance * 0.5F) {
          movingSpeed = (int) (movingSpeed * 0.6F);
        }
        float movingDistance = movingSpeed * interval;
        totalMovingDistance += movingDistance;
        Vector3 position = _selfTransform.position;
        position.x += movingDistance * direction;
        // Keeps the body fully on screen by limiting its center to the camera's visible range
        // inset by half the character width. Clamped steps still count toward the total.
        float leftLimitedX = CameraUtil.instance.CurrentPositionX() + _selfController.halfSizeX;
        float rightLimitedX = CameraUtil.instance.CurrentPositionX() + CameraUtil.instance.screenWidth - _selfController.halfSizeX;
        if(position.x < leftLimitedX) {
          position.x = leftLimitedX;
        } else if(position.x > rightLimitedX) {
          position.x = rightLimitedX;
        }
        _selfTransform.position = position;
        // Checked before waiting, so the last step happens without a trailing delay.
        if(totalMovingDistance >= defaultMovingDistance) break;
        yield return new WaitForSeconds(interval);
      } // while
    }
  }

  /// <summary>
  /// Turns HP-threshold passive abilities on or off. Only Status abilities whose first condition is
  /// a Status condition on CurrentHp are considered; all others are skipped.
  /// </summary>
  private void CheckConditionalAbility() {
    List<DynamicPassiveAbilitySet> abilityList = _selfController.characterData.dynamicPassiveAbilityList;
    foreach(DynamicPassiveAbilitySet set in abilityList) {
      PassiveAbility ability = set.ability;
      PassiveCondition[] conditionList = ability.conditions;
      if(ability.abilityType != PassiveAbilityType.Status) {
        continue;
      }else if(null != conditionList && 0 < conditionList.Length) {
        // Any conditions after the first one are ignored.
        PassiveCondition condition = conditionList[0]; //일단 하나의 컨디션에 대해서만 한다
        if(PassiveConditionType.Status == condition.conditionType) { //기본적인 체력 관련 컨디션이었다면
          StatusType statusType = condition.statusType;
          if(statusType != StatusType.CurrentHp) {
            continue;
          }
          float value = 0f;
          if(ApplicationValueType.Percent == condition.applicationValueType) {
            // A percent threshold is taken from total max HP, for example 30 of 1000 gives 300.
            value = _statusData.totalMaxHp * (condition.conditionValue * 0.01F);
          } else if(ApplicationValueType.Constant == condition.applicationValueType) {
            value = condition.conditionValue;
          }
          if(ConditionValueType.LessThan == condition.conditionValueType) {
            // LessThan applies when HP is at or below the threshold. isApplied makes the ability
            // switch only on crossings, so repeated hits below 300 do not apply it again.
            if(value >= _statusData.currentHp) {
              if(false == set.isApplied) {
                set.isApplied = true;
                _statusData.SetConditionalStatus(ability, true);
              }
            }else {
              if(set.isApplied) {
                set.isApplied = false;
                _statusData.SetConditionalStatus(ability, false);
              }
            }
          }else if(ConditionValueType.MoreThan == condition.conditionValueType) {
            // MoreThan has no isApplied tracking, so SetConditionalStatus is called with the
            // current result on every check.
            if(value <= _statusData.currentHp) {
              _statusData.SetConditionalStatus(ability, true);
            }else {
              _statusData.SetConditionalStatus(ability, false);
            }
          }
        }else {
          continue; //유저체력 기반 컨디션이 아니었다
        }
      }else {
        continue; // 조건이 없는 상태형 효과는 존재할 수 없다
      }
    }
  }//Private Method end

#region Implement of IAnimationModuleListener
  /// <summary>
  /// Resumes the attack and move modules that Hit paused when the hit animation is cancelled or
  /// ends.
  /// </summary>
  public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData) {
    switch(evt.eventType) {
      case CherryEventType.Cancel:
        if(!_selfController.cannotAction) {
          _attackModule.Resume();
          _moveModule.Resume();
        }
        break;
      case CherryEventType.End:
        // An end event for a clip that is no longer current is treated as a cancel, which resumes
        // only if the character can act.
        if(!aniData.Equals(_animationModule.currentAniData))
          goto case CherryEventType.Cancel;
        for(int i = 0; i < _hitAniData.Length; i++) {
          if(_hitAniData[i].Equals(aniData)) {
            // When the current clip that ended is a hit clip, the first default clip plays and
            // both modules resume even if the character cannot act.
            _animationModule.Play(_selfController.defaultAniDataArray[0], null);
            _attackModule.Resume();
            _moveModule.Resume();
            break;
          }
        }
        break;
    }
  }
#endregion Implement of IAnimationModuleListener
} // HitModule
