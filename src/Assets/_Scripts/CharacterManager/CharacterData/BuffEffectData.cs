/*
 * Holds the settings of one buff or debuff on a character. It is built either from a hit's
 * condition effect plus its invoker data, or from a passive ability. The first constructor derives
 * a one-shot flag and a restorable flag, and picks Buff or Debuff from the invoker's kind. The
 * second constructor handles only Regeneration. After construction only effectValue and isStoped
 * can change, and ReleaseSelf drops three of the held references.
 */
using UnityEngine;
using System.Collections.Generic;

public sealed class BuffEffectData {

	//
	//	<Field>
	//
	// 버프 주는 대상
	private CharacterBehaviorController _hitterController;
	
	// 버프의 종류
	private BuffEffectType _buffEffectType;
	
	// 버프의 대분류
	private ConditionEffectType _conditionEffectType;
	
	// 버프가 타겟으로 하는 타입
	private StatusType _targetStatus;
	
	// Color 처리
	private ColorEffectData _colorData;

	// 이펙트를 담당할 이펙트 익스큐터
	private EffectExecuter _effectExecuter;

	// 피드백 데이터
	private List<FeedBackEffectData> _feedbackDataList;
	/// <summary>
	/// Taken from the invoker data, unlike the feedback list above, which comes from the condition
	/// effect.
	/// </summary>
	private InvokerData _feedbackData;
	
	// 지속시간
	private float _continuanceTime;
	
	// 주기
	private float _intervalTime;
	
	// 수치
	private float _effectValue;
	
	// 적용 방식
	private ApplicationValueType _valueType;

	// 원상복구 가능 여부
	private bool _isRestorable;

	// 한번만 작동하는지
	private bool _onceEffect;

	// 일시정지 여부
	private bool _isStoped;

	//
	//	<Property>
	//
	public CharacterBehaviorController hitterController {
		get {return _hitterController;}
	}
	
	public BuffEffectType buffEffectType {
		get {return _buffEffectType;}
	}

	public ConditionEffectType conditionEffectType { 
		get {return _conditionEffectType;}
	}
	
	public StatusType targetStatus {
		get {return _targetStatus;}
	}
	
	public ColorEffectData colorData {
		get {return _colorData;}
	}
	
	public EffectExecuter effectExecuter {
		get {return _effectExecuter;}
	}

	public List<FeedBackEffectData> feedbackDataList {
		get {return _feedbackDataList;}
	}
	
	public InvokerData feedbackData {
		get {return _feedbackData;}
	}
	
	public float continuanceTime {
		get {return _continuanceTime;}
	}
	
	public float intervalTime {
		get {return _intervalTime;}
	}
	
	public float effectValue {
		get {return _effectValue;}
		// One of only two setters, so the value can change after construction; the Regeneration
		// constructor starts it at 0.0.
		set {_effectValue = value;}
	}
	
	public ApplicationValueType valueType {
		get {return _valueType;}
	}

	public bool isRestorable {
		get {return _isRestorable;}
	}

	public bool onceEffect {
		get {return _onceEffect;}
	}

	public bool isStoped {
		get {return _isStoped;}
		set {_isStoped = value;}
	}
	
	public BuffEffectData(InvokerData hitterData, ConditionEffectData conditionEffect) {
		_hitterController = hitterData.invokerController;
		
		_conditionEffectType = conditionEffect.effectType;
		_targetStatus = conditionEffect.targetStatus;
		_continuanceTime = conditionEffect.continuanceTime;
		_intervalTime = conditionEffect.intervalTime;
		_effectValue = conditionEffect.effectValue;
		_valueType = conditionEffect.valueType;
		_colorData = conditionEffect.colorData;
		_effectExecuter = conditionEffect.effectExecuter;
		_feedbackDataList = conditionEffect.feedBackEffectDataList;
		_feedbackData = hitterData.feedBackData;

		// Both flags start false and are set only for the Status condition type; every other
		// condition type keeps them false.
		_onceEffect = false;
		_isRestorable = false;
		_isStoped = false;
		switch(_conditionEffectType) {
		case ConditionEffectType.Status:
			// 일시적인 경우
			if(0.0f < _continuanceTime && _intervalTime == 0.0f) {
				// A positive duration with no interval means a single timed application:
				// continuanceTime 3 with intervalTime 0 sets this, while intervalTime 1 or a
				// duration of 0 leaves it false.
				_onceEffect = true;
			}

			// 원상복구 되는 경우
			if(_targetStatus != StatusType.CurrentHp) {
				// Every Status target except CurrentHp is marked restorable, so a change to
				// current HP is kept.
				_isRestorable = true;
			}
			break;
		}

		// Buff Effect Type
		// 공격이면 Debuff, 지원이면 Buff
		switch(hitterData.type) {
		// An invoker type outside these three cases leaves the field at the enum's default value.
		case InvokerDataType.None:
			_buffEffectType = BuffEffectType.None;
			break;
		case InvokerDataType.Attacking:
			_buffEffectType = BuffEffectType.Debuff;
			break;
		case InvokerDataType.Support:
			_buffEffectType = BuffEffectType.Buff;
			break;
		}
	}

	public BuffEffectData(CharacterBehaviorController invokerController, PassiveAbility ability) {
		// Only Regeneration is handled; for any other ability type every field keeps its default
		// of null, zero, false or the enum default.
		switch(ability.abilityType) {
		case PassiveAbilityType.Regeneration:
			_hitterController = invokerController;

			_conditionEffectType = ConditionEffectType.Status;
			_targetStatus = StatusType.CurrentHp;
			// A zero duration with the ability's interval gives a repeating CurrentHp effect with
			// no color, executer or feedback data attached.
			_continuanceTime = 0.0f;
			_intervalTime = ability.intervalTime;
			_effectValue = 0.0f;
			_valueType = ApplicationValueType.Constant;
			_colorData = null;
			_effectExecuter = null;
			_feedbackDataList = null;
			_feedbackData = null;

			_onceEffect = false;
			_isRestorable = false;
			_isStoped = false;

			_buffEffectType = BuffEffectType.Buff;

			break;
		}
	}

	/// <summary>
	/// Clears the hitter, color and feedback list references; the executer, the invoker feedback
	/// data and the value fields are left as they are.
	/// </summary>
	public void ReleaseSelf() {
		_hitterController = null;
		_colorData = null;
		_feedbackDataList = null;
	}
}
