/*
 * Holds the configuration shared by active skills. Cool time and the flash and shake flags are
 * serialized, while targeting, range and percentage modifiers are plain runtime fields. Skill
 * controllers write invokableTarget and effectiveRangeType in their InitSkillData.
 * BaseSkillController.BaseInit reads coolTime and coolTimePercent to build the effective cool
 * time. Concrete subclasses implement Init to fill in the skill id, text keys and sprite index.
 */
using UnityEngine;

[System.Serializable]
public abstract class BaseActiveSkillData : BaseSkillData
{
	[SerializeField]
	protected float _coolTime;
	
	[SerializeField]
	protected bool _flashEffect;
	
	[SerializeField]
	protected bool _shakeEffect;
	
	
	protected SkillInvokableTarget _invokableTarget;
	
	protected int _invokingRange;
	
	/// <summary>
	/// Percentage added to the cool time, which BaseInit sums with the other cool-time bonuses, so
	/// -20 means twenty percent shorter.
	/// </summary>
	protected float _coolTimePercent;
	
	protected float _powerPercent;
	
	protected float _addedContinuanceTime;
	
	protected AttackRangeType _invokingRangeType;
	
	protected SkillEffectiveRangeType _effectiveRangeType;
	
	protected int _effectiveRangeX;
	
	protected int _effectiveRangeY;
	
	protected bool _isBoss;
	
	public SkillInvokableTarget invokableTarget {
		get {
			return _invokableTarget;
		}
		set {
			_invokableTarget = value;
		}
	}
	
	public SkillEffectiveRangeType effectiveRangeType {
		get {
			return _effectiveRangeType;
		}
		set {
			_effectiveRangeType = value;
		}
	}
	
	public int invokingRange {
		get {
			return _invokingRange;
		}
	}
	
	public AttackRangeType invokingRangeType {
		get {
			return _invokingRangeType;
		}
	}
	
	
	public int effectiveRangeX {
		get {
			return _effectiveRangeX;
		}
	}
	
	public int effectiveRangeY {
		get {
			return _effectiveRangeY;
		}
	}
	
	public float coolTime {
		get {
			return _coolTime;
		}
	}
	
	public bool flashEffect {
		get {
			return _flashEffect;
		}
	}
	
	public bool shakeEffect {
		get {
			return _shakeEffect;
		}
	}
	
	public float coolTimePercent {
		get {
			return _coolTimePercent;
		}
		set {
			_coolTimePercent = value;
		}
	}
	
	public float powerPercent {
		get {
			return _powerPercent;
		}
		set {
			_powerPercent = value;
		}
	}
	
	public float addedContinuanceTime {
		get {
			return _addedContinuanceTime;
		}
		set {
			_addedContinuanceTime = value;
		}
	}
	
	public abstract void Init();
}
