/*
 * Carries one invocation from a character controller to its targets. It holds the source
 * controller, the condition effects to apply, hit flags such as critical, pushing and screen flash
 * or shake, and an optional nested feedback invocation. ReleaseSelf releases every condition
 * effect, empties and drops the list, and clears the controller and feedback references;
 * ClearEffect only empties the list.
 */
using UnityEngine;
using System.Collections.Generic;

public	sealed	class	InvokerData
{
	private InvokerDataType					_type;											// 대상 타입
	private CharacterBehaviorController		_invokerController;								// 대상

	private List<ConditionEffectData>		_conditionEffectList;							// 상태 효과 리스트

	private bool							_critical;
	private bool							_damageMotion;
	private bool							_isforced;
	private bool							_pushing;
	private bool							_flashEffect;
	private bool							_shakeEffect;

	private float							_pushingDistance;
	private InvokerData						_feedbackData = null;

	/// <summary>
	/// Read through the controller on every access, so it cannot be used after ReleaseSelf has set
	/// the controller to null.
	/// </summary>
	public	Transform	invokerTransform									{ get{ return _invokerController.selfTransform; } }
	public	CharacterBehaviorController		invokerController				{ get{ return _invokerController; } }

	public	InvokerDataType					type							{ get{ return _type; }		set{ _type = value; } }
	public	List<ConditionEffectData>		conditionEffectList				{ get{ return _conditionEffectList; }	set{ _conditionEffectList = value; } }

	public	bool							critical						{ get{ return _critical; }			set{ _critical = value; } }
	public	bool							damageMotion					{ get{ return _damageMotion; }		set{ _damageMotion = value; } }
	public	bool							isforced						{ get{ return _isforced; }			set{ _isforced = value; } }
	public	bool							pushing							{ get{ return _pushing; }			set{ _pushing = value; } }
	public	bool							flashEffect						{ get{ return _flashEffect; }		set{ _flashEffect = value; } }
	public	bool							shakeEffect						{ get{ return _shakeEffect; }		set{ _shakeEffect = value; } }

	public	float							pushingDistance					{ get{ return _pushingDistance; }	set{ _pushingDistance = value; } }
	public	InvokerData						feedBackData					{ get{ return _feedbackData; } set{ _feedbackData = value; } }

	public InvokerData( CharacterBehaviorController controller, InvokerDataType type )
	{
		_invokerController = controller;
		_type = type;

		_conditionEffectList = new List<ConditionEffectData>();
	}

	/// <summary>
	/// Stores the given list itself, so changes through either reference show in both, and
	/// ReleaseSelf also empties the caller's list.
	/// </summary>
	public InvokerData( CharacterBehaviorController controller, InvokerDataType type, List<ConditionEffectData> conditionEffectList )
	{
		_invokerController = controller;
		_type = type;
		_conditionEffectList = conditionEffectList;
	}

	public void	ReleaseSelf()
	{
		foreach( ConditionEffectData data in _conditionEffectList )
		{
			data.ReleaseSelf();
		}

		_conditionEffectList.Clear();
		_conditionEffectList = null;

		_invokerController = null;
		// The feedback invocation is only dropped; its own ReleaseSelf is not called.
		_feedbackData = null;
	}

	/// <summary>
	/// Removes the entries without calling their ReleaseSelf, and the list stays usable for new
	/// effects.
	/// </summary>
	public	void	ClearEffect()
	{
		_conditionEffectList.Clear();
	}
}
