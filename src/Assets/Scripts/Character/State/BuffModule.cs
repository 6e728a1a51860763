/*
 * Keeps the timed buffs, debuffs and passive regeneration effects on one character and applies
 * them through HitModule once per interval. AddEffect records a condition's summed duration per
 * type, stores the effect in the buff or debuff list and starts a coroutine that shows its visual
 * effect, tints the character and ticks each second until the duration ends or the effect is
 * flagged stopped. That coroutine then hands it to RemoveBuff, which removes it and sends
 * NotifyBuffFinished once a condition type's summed time drops to zero. Regeneration entries are
 * merged by interval in SetPassiveBuff and ticked without end after RunPassiveBuff. Awake must
 * run, and statusData be set before passive buffs are set or the status reset.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

//***************************************************************
// BuffModule
//***************************************************************
public sealed class BuffModule : MonoBehaviour {
	/// <summary>
	/// Length of one tick in every coroutine loop; intervals and durations are counted in whole
	/// ticks, so an interval of 2.5 applies at 0, then at 3 seconds, since 1 and 2 are below 2.5.
	/// </summary>
	const float BUFF_COROUTINE_TIME = 1f;
	
	//***************************************************************
	// Buff Module Variable
	//***************************************************************
	CharacterBehaviorController		_selfController;
	
	HitModule						_hitModule;
	MoveModule						_moveModule;
	StatusData						_statusData;
	/// <summary>
	/// At most one entry per condition type, holding the summed durations of its active effects.
	/// </summary>
	List<AccumulatedTimeSet>		_accumulatedTimeList;
	List<BuffEffectData>			_buffEffectDataList;
	List<BuffEffectData>			_debuffEffectDataList;
	/// <summary>
	/// The buff whose visual effect is shown, paired with the channel it plays on, so a new effect
	/// with the same executer can restart that channel instead of showing a second one.
	/// </summary>
	BuffEffectData					_currentDisplayedBuffData;
	EffectChannelController			_currentEffectChannel;
	List<BuffEffectData>			_regenerationDataList;
	
	/// <summary>
	/// Seconds left of the current tint, counted down by CheckColorChanging and raised by longer
	/// effects with the same color.
	/// </summary>
	float							_continuanceColorTime;
	/// <summary>
	/// Keeps a second stun timing loop from starting while one is already counting.
	/// </summary>
	bool							_isStunTimeChecking;
	
	
	//***************************************************************
	// 생성자 함수
	//***************************************************************
	public BuffModule()
	{
	}

	//***************************************************************
	/// <summary>
	/// Sets the status data.
	/// </summary>
	/// <value>
	/// The status data.
	/// </value>
	//***************************************************************
	public StatusData statusData
	{
		// Write-only; SetPassiveBuff and InitStatusEffect read it, so it has to be set before they
		// run.
		set{ _statusData = value;}
	}
	
	
	//***************************************************************
	// 초기화
	//***************************************************************
	void Awake()
	{
		// The module sits on a child object: HitModule and MoveModule are taken from this object,
		// the controller from its parent.
		Transform myManager = transform.parent;
		_hitModule = transform.GetComponent<HitModule>();
		_moveModule = transform.GetComponent<MoveModule>();
		_selfController = myManager.GetComponent<CharacterBehaviorController>();
		
		_buffEffectDataList = new List<BuffEffectData>();
		_debuffEffectDataList = new List<BuffEffectData>();
		_accumulatedTimeList = new List<AccumulatedTimeSet>();
		_regenerationDataList = new List<BuffEffectData>();
	}
	
	
	//***************************************************************
	// 소멸자
	//***************************************************************
	void OnDestroy()
	{
		ReleaseSelf();
	}
	
	
	//***************************************************************
	// Releases the self.
	//***************************************************************
	public void ReleaseSelf()
	{
		// Coroutines stop first, so no running loop reaches the lists after they are set to null
		// below.
		StopAllCoroutines();
		
		// 배열 삭제
		if(_regenerationDataList != null)
		{
			for(int i=0, max=_regenerationDataList.Count; i<max;i++)
			{
				_regenerationDataList[i].ReleaseSelf();
			}
			
			_regenerationDataList.Clear();
			_regenerationDataList = null;
		}
		
		// 배열 삭제
		if(_buffEffectDataList != null)
		{
			foreach(BuffEffectData buffData in _buffEffectDataList)
			{
				buffData.ReleaseSelf();
			}
			_buffEffectDataList.Clear();
			_buffEffectDataList = null;
		}
		
		// 배열 삭제
		if(_debuffEffectDataList != null)
		{
			foreach(BuffEffectData debuffData in _debuffEffectDataList)
			{
				debuffData.ReleaseSelf();
			}
			_debuffEffectDataList.Clear();
			_debuffEffectDataList = null;
		}
		
		// 배열 삭제
		if(_accumulatedTimeList != null)
		{
			_accumulatedTimeList.Clear();
			_accumulatedTimeList = null;
		}
		
		_selfController = null;
		_hitModule = null;
		_moveModule = null;
		_statusData = null;
		_currentDisplayedBuffData = null;
		_currentEffectChannel = null;
	}


	
	//***************************************************************
	/// <summary>
	/// Set the passive buff.
	/// </summary>
	/// <param name='invokerController'>
	/// Invoker controller.
	/// </param>
	/// <param name='ability'>
	/// Ability.
	/// </param>
	//***************************************************************
	public void SetPassiveBuff(CharacterBehaviorController invokerController, PassiveAbility ability)
	{
		// Only Regeneration is handled; other passive types are ignored.
		PassiveAbilityType abilityType = ability.abilityType;
		switch(abilityType)
		{
		case PassiveAbilityType.Regeneration:
			// An existing entry with the same interval absorbs the new amount instead of adding an
			// entry: with totalMaxHp 1000 and applicationValue 5, 1000 * 0.05 = 50 is added to its
			// effectValue per tick, and a loop already running picks it up because it reads the
			// same object.
			for(int i=0, max=_regenerationDataList.Count; i<max; i++)
			{
				BuffEffectData buffData = _regenerationDataList[i];
				if(buffData.intervalTime == ability.intervalTime)
				{
					buffData.effectValue += ((_statusData.totalMaxHp * (ability.applicationValue * 0.01f)));
					return;
				}
			}
			{
				BuffEffectData newBuffData = new BuffEffectData(invokerController, ability);
				newBuffData.effectValue += ((_statusData.totalMaxHp * (ability.applicationValue * 0.01f)));
				_regenerationDataList.Add(newBuffData);
			}
			break;
		}
	}
	
	
	public void RunPassiveBuff()
	{
		if(_regenerationDataList != null)
		{
			for(int i=0, max=_regenerationDataList.Count; i<max; i++)
			{
				// Started by name, so StopPassiveBuff can end every loop by that name at once;
				// each call starts one loop per entry.
				StartCoroutine("ProcessPassiveBuffEffect", _regenerationDataList[i]);
			}
		}
	}
	
	public void StopPassiveBuff()
	{
		// Stops every coroutine started by this name on this object; StopAllCoroutines in
		// RemoveAllBuff and ReleaseSelf ends them too.
		StopCoroutine("ProcessPassiveBuffEffect");
	}
	
	
	
	
	//***************************************************************
	/// <summary>
	/// Inits the status effect.
	/// </summary>
	//***************************************************************
	void InitStatusEffect()
	{
		// All active constant and percent modifiers go back to zero and every summed condition
		// time is cleared.
		_statusData.activeConstantMaxHp = 0;
		_statusData.activePercentMaxHp = 0;
		_statusData.activeConstantAtk = 0;
		_statusData.activePercentAtk = 0;
		_statusData.activeConstantSpd = 0f;
		_statusData.activePercentSpd = 0;
		_statusData.activeConstantRange = 0;
		_statusData.activePercentRange = 0;
		_statusData.activeConstantMov = 0;
		_statusData.activePercentMov = 0;
		_statusData.activeConstantCri = 0;
		_statusData.activePercentCri = 0;
		
		foreach(AccumulatedTimeSet currentData in _accumulatedTimeList)
		{
			currentData.accumulatedTime = 0f;
		}
		
		// Current HP is clamped so it never stays above total max HP once the modifiers are
		// cleared.
		if(_statusData.currentHp > _statusData.totalMaxHp)
			_statusData.currentHp = _statusData.totalMaxHp;
		
		
		_moveModule.movingSpeed = _statusData.totalMov;
	}
	
	
	//***************************************************************
	/// <summary>
	/// Inits the condition effect.
	/// </summary>
	/// <param name='buffData'>
	/// Buff data.
	/// </param>
	//***************************************************************
	void InitConditionEffect(BuffEffectData buffData)
	{
		// Only these five types are notified here; Stun and Status effects are not.
		switch(buffData.conditionEffectType)
		{
		case ConditionEffectType.AntiEffect:
		case ConditionEffectType.UnBeatable:		
		case ConditionEffectType.Invisible:		
		case ConditionEffectType.AdditionalDamage:
		case ConditionEffectType.ForcedTarget:
			_hitModule.NotifyBuffFinished(buffData);			
			break;
		}
	}
	
	//***************************************************************
	// Remove buff.
	//***************************************************************
	public void RemoveAllBuff()
	{
		// Clear
		StopAllCoroutines();
		
		// 배열 삭제
		foreach(BuffEffectData buffData in _buffEffectDataList)
		{			
			// Buffs notify their condition end before release; debuffs are only released.
			InitConditionEffect(buffData);			
			buffData.ReleaseSelf();
		}
		_buffEffectDataList.Clear();
		
		// 배열 삭제
		foreach(BuffEffectData debuffData in _debuffEffectDataList)
		{
			debuffData.ReleaseSelf();
		}
		_debuffEffectDataList.Clear();
		
		if(_currentDisplayedBuffData != null)
		{
			_currentDisplayedBuffData = null;
		}
		
		if(null != _currentEffectChannel)
		{
			_currentEffectChannel.Reset();
			_currentEffectChannel = null;
		}
		_selfController.ResetColor();
		
		InitStatusEffect();
	}
	
	public void RemoveBuffs()
	{
		// 배열 삭제
		foreach(BuffEffectData buffData in _buffEffectDataList)
		{
			// Only flags each buff; its coroutine sees the flag on its next tick, up to one second
			// later, leaves its loop and passes the buff to RemoveBuff.
			buffData.isStoped = true;
		}
	}
	
	public void RemoveDebuffs()
	{
		// 배열 삭제
		foreach(BuffEffectData debuffData in _debuffEffectDataList)
		{
			debuffData.isStoped = true;
		}
	}
	
	//***************************************************************
	/// <summary>
	/// Removes the buff.
	/// </summary>
	/// <param name='buffData'>
	/// Buff data.
	/// </param>
	//***************************************************************
	public void RemoveBuff(BuffEffectData buffData)
	{
		// On a died character nothing is removed and the entry stays in its list.
		if(buffData == null || _selfController.currentCondition == ConditionType.Died)
			return;
		
		// Only flagged entries are removed; ProcessActiveBuffEffect sets the flag before calling
		// this.
		if(buffData.isStoped)
		{
			if(buffData.buffEffectType == BuffEffectType.Buff)
			{
				_buffEffectDataList.Remove(buffData);
			}
			else if(buffData.buffEffectType == BuffEffectType.Debuff)
			{
				_debuffEffectDataList.Remove(buffData);
			}
			
			// Only the references are dropped here; the channel itself is not reset.
			if(_currentDisplayedBuffData != null && _currentDisplayedBuffData.Equals(buffData))
			{
				_currentDisplayedBuffData = null;
				_currentEffectChannel = null;
			}
			
			/***************
			 * Status효과는 따로 처리한다 
			****************/
			switch(buffData.conditionEffectType)
			{
				// Status effects notify on each removal; the condition types below notify only
				// when their summed time reaches zero. Example: two overlapping 5-second stuns sum
				// to 10; the first removal leaves 5 and sends nothing, the second reaches 0 and
				// notifies.
				case ConditionEffectType.Status:
					_hitModule.NotifyBuffFinished(buffData);
					break;
				case ConditionEffectType.Stun:		
				case ConditionEffectType.AntiEffect:
				case ConditionEffectType.UnBeatable:		
				case ConditionEffectType.Invisible:		
				case ConditionEffectType.AdditionalDamage:	
				case ConditionEffectType.ForcedTarget:		
					foreach(AccumulatedTimeSet current in _accumulatedTimeList)
					{
						if(buffData.conditionEffectType == current.effectType)
						{
							current.accumulatedTime -= buffData.continuanceTime;
							if(0f >= current.accumulatedTime)
							{
								current.accumulatedTime = 0f;
								_hitModule.NotifyBuffFinished(buffData);
								// For Enemy and NeutralEvil, once stun time runs out the stun
								// timing loop is stopped and its flag cleared, so the achievement
								// is reported only after an unbroken stun.
								switch(_selfController.belongForceType)
								{
								case DRBelongForceType.Enemy:
								case DRBelongForceType.NeutralEvil:
									if(buffData.conditionEffectType == ConditionEffectType.Stun)
									{
										StopCoroutine("CheckContinuanceTime");
										_isStunTimeChecking = false;
									}
									break;
								}
							}
							break;
						}
					}
					break;
			}
		}
	}
	
	public void FadeInBuffEffect()
	{
		if(null != _currentEffectChannel)
		{
			_currentEffectChannel.FadeIn();
		}
	}
	
	public void FadeOutBuffEffect()
	{
		if(null != _currentEffectChannel)
		{
			_currentEffectChannel.FadeOut(false);
		}
	}
	
	//***************************************************************
	/// <summary>
	/// Adds the effect.
	/// </summary>
	/// <param name='hitterData'>
	/// Hitter data.
	/// </param>
	/// <param name='conditionEffect'>
	/// Condition effect.
	/// </param>
	//***************************************************************
	public void AddEffect(InvokerData hitterData, ConditionEffectData conditionEffect)
	{
		// Marks that an entry for this condition type already exists.
		bool useCove = false;
		switch(conditionEffect.effectType)
		{
			case ConditionEffectType.Stun:		
			case ConditionEffectType.AntiEffect:
			case ConditionEffectType.UnBeatable:		
			case ConditionEffectType.Invisible:		
			case ConditionEffectType.AdditionalDamage:
			case ConditionEffectType.ForcedTarget:		
				foreach(AccumulatedTimeSet current in _accumulatedTimeList)
				{
					if(conditionEffect.effectType == current.effectType)
					{
						// The stun timing loop starts only when the existing stun entry has zero
						// summed time, i.e. no stun is running.
						switch(_selfController.belongForceType)
						{
						case DRBelongForceType.Enemy:
						case DRBelongForceType.NeutralEvil:
							//만약 처음 스턴일때 체크코루틴 실행
							if(conditionEffect.effectType == ConditionEffectType.Stun && current.accumulatedTime == 0 && conditionEffect.effectType == ConditionEffectType.Stun)
								StartCoroutine("CheckContinuanceTime", conditionEffect.effectType);
							break;
						}
						
						useCove = true;
						current.accumulatedTime += conditionEffect.continuanceTime;
						break;
					}
				}
				// First effect of this type: an entry is added with its duration, and for a stun
				// on Enemy or NeutralEvil the timing loop starts.
				if(!useCove)
				{
					switch(_selfController.belongForceType)
					{
					case DRBelongForceType.Enemy:
					case DRBelongForceType.NeutralEvil:
						//만약 처음 스턴일때 체크코루틴 실행
						if(conditionEffect.effectType == ConditionEffectType.Stun)
							StartCoroutine("CheckContinuanceTime", conditionEffect.effectType);
						break;
					}
						
					
					AccumulatedTimeSet effect = new AccumulatedTimeSet(conditionEffect.effectType, conditionEffect.continuanceTime);
					_accumulatedTimeList.Add(effect);
				}
				break;
		}
		
		// The effect goes into the buff or debuff list by its type; one of neither type joins no
		// list but its coroutine still runs.
		BuffEffectData buffData = new BuffEffectData(hitterData, conditionEffect);
		
		if(buffData.buffEffectType == BuffEffectType.Buff)
		{
			_buffEffectDataList.Add(buffData);
		}
		else if(buffData.buffEffectType == BuffEffectType.Debuff)
		{
			_debuffEffectDataList.Add(buffData);
		}
		
		// A once effect applies a single time here; its coroutine then only handles display, tint
		// and duration.
		if(buffData.onceEffect)
			_hitModule.ProcessStatusEffect(buffData.targetStatus, buffData.effectValue, buffData.valueType, false, buffData.hitterController, buffData.feedbackDataList, buffData.feedbackData);
		
		// Started from the enumerator, not by name, so StopPassiveBuff leaves it running;
		// StopAllCoroutines ends it.
		StartCoroutine(ProcessActiveBuffEffect(buffData));
	}
	
	//***************************************************************
	/// <summary>
	/// Processes the buff.
	/// </summary>
	/// <returns>
	/// The buff.
	/// </returns>
	/// <param name='buffData'>
	/// Buff data.
	/// </param>
	//***************************************************************
	IEnumerator ProcessActiveBuffEffect(BuffEffectData buffData)
	{
		if(buffData.effectExecuter != null)
		{
			// If the same executer is already showing on a busy channel, its timer restarts
			// instead of showing the effect again.
			if(_currentDisplayedBuffData != null && buffData.effectExecuter.Equals(_currentDisplayedBuffData.effectExecuter)
			   && null != _currentEffectChannel && false == _currentEffectChannel.isAvailable)
			{
				_currentEffectChannel.passedTime = 0f;
			}
			else
			{
				// A busy channel from another effect is reset before the new effect is shown on
				// the character's transform.
				if(null != _currentEffectChannel && false == _currentEffectChannel.isAvailable)
				{
					_currentEffectChannel.Reset();
				}
				
				_currentEffectChannel = buffData.effectExecuter.Show(Vector3.zero, _selfController.selfTransform, null);
			}
			
			_currentDisplayedBuffData = buffData;
		}
		
		if(null != buffData.colorData)
		{
			// A different color or render mode is applied and restarts the countdown; the same one
			// only extends the countdown to the longer duration.
			if(false== buffData.colorData.color.Equals(_selfController.currentColor) 
				|| false == buffData.colorData.renderMode.Equals(_selfController.renderModeType))
			{
				_selfController.ChangeColor(buffData.colorData.color, buffData.colorData.renderMode);
				
				_continuanceColorTime = buffData.continuanceTime;
				StopCoroutine("CheckColorChanging");
				StartCoroutine("CheckColorChanging");
			}
			else //이미 변경된 상태임
			{
				if(_continuanceColorTime < buffData.continuanceTime)
					_continuanceColorTime = buffData.continuanceTime;
			}
		}
		
		// Starting at the interval makes the first tick apply at once. Example: duration 3,
		// interval 1 applies at 0, 1 and 2 seconds, then 3 >= 3 ends the loop.
		float passedIntervalTime = buffData.intervalTime;
		float passedTotalTime = 0f;
		
		bool loopFlag = true;
		while(loopFlag)
		{
			if(buffData.isStoped || passedTotalTime >= buffData.continuanceTime)
			{
				// Setting the flag here is what lets RemoveBuff accept the entry.
				buffData.isStoped = true;
				break;
			}
			else
			{
				if(false == buffData.onceEffect)
				{
					if(passedIntervalTime >= buffData.intervalTime)
					{
						_hitModule.ProcessStatusEffect(buffData.targetStatus, buffData.effectValue, buffData.valueType, false, buffData.hitterController, buffData.feedbackDataList, buffData.feedbackData);
						passedIntervalTime = 0f;
					}
				}
				
				yield return new WaitForSeconds(BUFF_COROUTINE_TIME);
				passedIntervalTime += BUFF_COROUTINE_TIME;
				passedTotalTime += BUFF_COROUTINE_TIME;
			}
		}
		
		RemoveBuff(buffData);
	}
	
	
	//***************************************************************
	/// <summary>
	/// Processes the passive buff effect.
	/// </summary>
	/// <returns>
	/// The passive buff effect.
	/// </returns>
	/// <param name='buffData'>
	/// Buff data.
	/// </param>
	//***************************************************************
	IEnumerator ProcessPassiveBuffEffect(BuffEffectData buffData)
	{
		if(buffData != null)
		{
			// No duration limit: the loop runs until isStoped is set or the coroutine is stopped.
			float passedIntervalTime = buffData.intervalTime;
			
			bool loopFlag = true;
			while(loopFlag)
			{
				if(buffData.isStoped)
				{
					break;
				}
				else
				{
					if(passedIntervalTime >= buffData.intervalTime)
					{
						_hitModule.ProcessStatusEffect(buffData.targetStatus, buffData.effectValue, buffData.valueType, false, false, buffData.hitterController, buffData.feedbackDataList, buffData.feedbackData);
						passedIntervalTime = 0f;
					}
					
					yield return new WaitForSeconds(BUFF_COROUTINE_TIME);
					passedIntervalTime += BUFF_COROUTINE_TIME;
				}
			}
		}
	}
	
	
	//***************************************************************
	/// <summary>
	/// Checks the color changing.
	/// </summary>
	/// <returns>
	/// The color changing.
	/// </returns>
	//***************************************************************
	IEnumerator CheckColorChanging()
	{	
		bool loopFlag = true;
		while(loopFlag)	
		{
			// Counts the shared tint time down one tick at a time; a longer effect raising it
			// while this runs extends the tint.
			if(0f >= _continuanceColorTime)
			{
				break;
			}
			else
			{
				yield return new WaitForSeconds(BUFF_COROUTINE_TIME);
				_continuanceColorTime -= BUFF_COROUTINE_TIME;				
			}
		}
		
		// Runs once the countdown reaches zero, restoring the character's color.
		_selfController.ResetColor();
	}
	
	
	//***************************************************************
	// 스턴일땐 시간 체크 코루틴을 실행해서
	// 적 파일럿 만의 스턴 시간을 체크
	//***************************************************************
	IEnumerator CheckContinuanceTime(ConditionEffectType effectType)
	{
		// Only stuns are timed, and only while the achievement is Close. The loop counts whole
		// seconds up to the achievement's continuanceTime and reports once; the flag stays set
		// after reporting until RemoveBuff clears it at stun end.
		if(effectType == ConditionEffectType.Stun)
		{
			BaseConditionEffectTimeAchievement achievementData = null;
			//도전과제
			achievementData = (BaseConditionEffectTimeAchievement)AchievementManager.instance.GetAchievementData(AchievementId.ConditionEffectTimeAch01);
			if(achievementData != null)
			{
				if(achievementData.achievementState == AchievementStateType.Close)
				{
					if(_isStunTimeChecking == false)
					{
						_isStunTimeChecking = true;
						int stunTime = achievementData.continuanceTime;
						int currentTime = 0;
						int intervalTime = 1;
						while(true)
						{
							yield return new WaitForSeconds(intervalTime);
							currentTime += intervalTime;
							if(currentTime>=stunTime)
							{
								AchievementManager.instance.CheckConditionEffectTime(effectType, stunTime);
								break;
							}
						}
					}
				}
			}
		}
	}
}
