/*
 * One feedback effect entry: its type, its value, how that value is applied and optional check
 * conditions. It starts activated, and ReleaseSelf only drops the condition array.
 */
using UnityEngine;

public	sealed	class	FeedBackEffectData
{
	private FeedBackEffectType				_type;											// feedback Effect Type
	private float							_effectValue;									// Effect value
	private ApplicationValueType				_valueType;							// Constant / Variable( Hp Ratio )
	private PassiveCondition[]				_conditions;									// Check Conditions
	private bool							_isActivated;									// 실행 여부

	/// <summary>
	/// This overload leaves effectValue at 0 until it is set through the property.
	/// </summary>
	public	 FeedBackEffectData( FeedBackEffectType type, ApplicationValueType valueType )
	{
		_type = type;
		_valueType = valueType;
		_isActivated = true;
	}

	public	 FeedBackEffectData( FeedBackEffectType type, float effectValue, ApplicationValueType valueType )
	{
		_type = type;
		_effectValue = effectValue;
		_valueType = valueType;
		_isActivated = true;
	}

	public	FeedBackEffectType		type				{ get{ return _type; } }
	public	float					effectValue			{ get{ return _effectValue; } set{ _effectValue = value; } }
	public	ApplicationValueType	valueType			{ get{ return _valueType; } }
	public	PassiveCondition[]		conditions			{ get{ return _conditions; } set{ _conditions = value; }}
	public	bool					isActivated			{ get{ return _isActivated; } set{ _isActivated = value; } }

	public	void	ReleaseSelf()
	{
		if( _conditions != null )
		{
			for( int i = 0; i < _conditions.Length; ++i )
			{
				_conditions[i] = null;
			}
			_conditions = null;
		}
	}
}
