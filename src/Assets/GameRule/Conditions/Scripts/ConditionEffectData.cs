/*
 * Describes one status effect: which status it changes, for how long and how often, by what value
 * and with what chance, plus optional color, feedback, executer and condition data. Every
 * constructor goes through Init, which sets two flags. The effect starts activated when no chance
 * is given (a negative chance), and it is instant when both duration and interval are zero.
 * SetActivationByRandom re-rolls activation for chance-based effects, and ReleaseSelf drops the
 * lists and references.
 */
using UnityEngine;
using System.Collections.Generic;

public	class	ConditionEffectData
{
	private ConditionEffectType				_effectType;									// 효과타입	

	private StatusType						_targetStatus;									// 조작하는 대상 스테이터스

	private	float							_continuanceTime;								// 지속시간

	private float							_intervalTime;									// 적용 간격
	/// <summary>
	/// A whole-number percent; a negative value means no roll, so the effect is always active. The
	/// -1 initializer is overwritten by Init.
	/// </summary>
	private	int								_invokingChance = -1;							// 발생 확률

	private bool							_isInstant;										// 즉발성 여부

	private float							_effectValue;									// 조작 값
	private ApplicationValueType			_valueType;										// 값을 어떤 방식으로 처리하는지

	private bool							_isActivated;									// 실행 여부

	private ColorEffectData					_colorData;										// Color Effect

	private List<FeedBackEffectData>		_feedBackEffectDataList;						// feedback effect list

	private EffectExecuter					_effectExecuter;								// EffectExecuter

	private PassiveCondition[]				_conditions;									// 조건 리스트


	public ConditionEffectData( ConditionEffectType effectType, StatusType targetStatus )
	{
		Init( effectType, targetStatus, 0.0f, 0.0f, -1.0f );
	}

	public ConditionEffectData( ConditionEffectType effectType, StatusType targetStatus, float invokingChance )
	{
		Init( effectType, targetStatus, 0.0f, 0.0f, invokingChance );
	}

	public ConditionEffectData( ConditionEffectType effectType, StatusType targetStatus, float continuanceTime, float intervalTime )
	{
		Init( effectType, targetStatus, continuanceTime, intervalTime, -1.0f );
	}
	
	public ConditionEffectData( ConditionEffectType effectType, StatusType targetStatus, float continuanceTime, float intervalTime, float invokingChance )
	{
		Init( effectType, targetStatus, continuanceTime, intervalTime, invokingChance );
	}

	public ConditionEffectType		effectType											{ get{ return _effectType; } }
	public StatusType				targetStatus										{ get{ return _targetStatus; } }

	public float					continuanceTime										{ get{ return _continuanceTime; } }
	public float					intervalTime										{ get{ return _intervalTime; } }
	public float					invokingChance										{ get{ return _invokingChance; } }

	public bool						isInstant											{ get{ return _isInstant; } }

	public float					effectValue											{ get{ return _effectValue; }	set{ _effectValue = value; } }
	public ApplicationValueType		valueType											{ get{ return _valueType; }		set{ _valueType = value; } }

	public bool						isActivated											{ get{ return _isActivated; }	set{ _isActivated = value; } }

	public ColorEffectData			colorData											{ get{ return _colorData; }		set{ _colorData = value; } }

	public List<FeedBackEffectData>		feedBackEffectDataList							{ get{ return _feedBackEffectDataList; } }

	public	EffectExecuter			effectExecuter										{ get{ return _effectExecuter; }	set{ _effectExecuter = value; } }

	public PassiveCondition[]		conditions											{ get{ return _conditions; }		set{ _conditions = value; } }

	private void	Init( ConditionEffectType effectType, StatusType targetStatus, float continuanceTime, float intervalTime, float invokingChance )
	{
		_effectType	= effectType;
		_targetStatus = targetStatus;
		_continuanceTime = continuanceTime;
		_intervalTime = intervalTime;
		// The cast truncates toward zero, so 30.9 becomes 30, and -0.5 becomes 0, which counts as
		// a 0% roll rather than "no roll".
		_invokingChance = (int)invokingChance;

		_valueType = ApplicationValueType.Constant;

		_feedBackEffectDataList = new List<FeedBackEffectData>();

		if( 0 > _invokingChance )
		{
			_isActivated = true;
		}
		else
		{
			_isActivated = false;
		}

		// This is an exact float comparison; constructors that take no times pass 0.0f, so those
		// effects are instant.
		if( 0.0f == continuanceTime && 0.0f == intervalTime ) 
		{
			_isInstant = true;
		}
		else
		{
			_isInstant = false;
		}
	}
	
	public	void	ReleaseSelf()
	{
		if( _feedBackEffectDataList != null )
		{
			_feedBackEffectDataList.Clear();
			_feedBackEffectDataList = null;
		}

		if( _conditions != null )
		{
			for( int i = 0; i < _conditions.Length; ++i )
			{
				_conditions[i] = null;
			}
			_conditions = null;
		}

		_colorData = null;

		_effectExecuter = null;
	}

	/// <summary>
	/// For example, with a chance of 30, rand values 0 to 29 activate the effect, which is 30 of
	/// the 100 outcomes. A chance of 0 never activates, and 100 or more always does.
	/// </summary>
	public void SetActivationByRandom()
	{
		if( 0 > _invokingChance )
		{
			return;
		}
		
		// Random.Range with int arguments excludes the upper bound, so rand is 0 to 99.
		int		rand = Random.Range( 0, 100 );

		if( rand < _invokingChance )
		{
			_isActivated = true;
		}
		else
		{
			_isActivated = false;
		}
	}
}
