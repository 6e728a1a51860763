/// <summary>
/// Accumulated continuance time of a condition effect type.
/// </summary>
public sealed class AccumulatedTimeSet
{
	ConditionEffectType _effectType;
	float _accumulatedTime;
	
	/// <summary>
	/// Initializes a new instance of the <see cref="AccumulatedTimeSet"/> class.
	/// </summary>
	/// <param name='effectType'>
	/// Effect type.
	/// </param>
	/// <param name='time'>
	/// Time.
	/// </param>
	public AccumulatedTimeSet(ConditionEffectType effectType, float time)
	{
		_effectType = effectType;
		_accumulatedTime = time;
	}
	
	/// <summary>
	/// Gets or sets the type of the effect.
	/// </summary>
	/// <value>
	/// The type of the effect.
	/// </value>
	public ConditionEffectType effectType {
		get { return _effectType; }
		set { _effectType = value; }
	}
	
	/// <summary>
	/// Gets or sets the accumulated time.
	/// </summary>
	/// <value>
	/// The accumulated time.
	/// </value>
	public float accumulatedTime {
		get { return _accumulatedTime; }
		set { _accumulatedTime = value; }
	}
}
