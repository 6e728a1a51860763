/*
 * Base component for active skill controllers. It caches the invoker's transform, collider,
 * renderer, modules and status along with the skill set, computes the effective cool time and
 * power bonus, and frees everything on release. The expected order is: assign aniDataArray and
 * effectOffsets, then call Init (which calls BaseInit), then Invoke. Subclasses drive their
 * animation chain through the cached AnimationModule and call EndSkill when it finishes. Stop and
 * ReleaseSelf are the exits: Stop ends a running skill only when allowed, and ReleaseSelf nulls
 * all cached references, so the controller needs Init again before it can run.
 */
using UnityEngine;

public abstract class BaseSkillController : MonoBehaviour
{
	public const float FLASH_INTENSITY = 0.4f;
	
	public const float SHAKEN_INTENSITY = 12f;
	
    /// <summary>
    /// Defaults to true, so Stop() without force does not end the skill unless this is cleared; it
    /// is also passed on to StartSkill.
    /// </summary>
    protected bool _isUnbeatable = true;

    protected EffectExecuter[] _effects;
	
	protected CherryAnimationData[] _aniDataArray;
	
	protected SkillEffectOffset[] _effectOffsets;
	
	protected ActiveSkillSet _skillSet;
	
	protected AttackModule _attackModule;
	
	protected MoveModule _moveModule;
	
	protected AnimationModule _animationModule;
	
	protected Transform _invokerTransform;
	
	protected CharacterBehaviorController _invokerController;
	
	protected CharacterController _invokerCollider;
	
	protected EasyMotion2D.SpriteRenderer _invokerRenderer;
	
	protected Transform _targetTransform;
	
	protected CharacterBehaviorController _targetController;
	
	protected CharacterController _targetCollider;
	
	protected EasyMotion2D.SpriteRenderer _targetRenderer;
	
	protected IBehaviorModuleListener _behaviorListener;
	
	protected StatusData _statusData;
	
	protected InvokerData _sendingData;
	
	protected int _currentAnimation;
	
	protected int _skillEntryNumber;
	
	protected float _defaultCoolTime;
	
	/// <summary>
	/// Percent bonuses kept as whole numbers, so 20 means 20 percent; both stay 0 for characters
	/// whose mercenary id is None.
	/// </summary>
	protected float _addedCoolTimePercent;
	
	protected float _addedPowerPercent;
	
	protected bool _isAvailableToChangeTarget;

    protected bool _isAuto;
    protected bool _isRunning;
	
	public SkillEffectOffset[] effectOffsets {
		set {
			_effectOffsets = value;
		}
	}

	public CherryAnimationData[] aniDataArray {
		set {
			_aniDataArray = value;
		}
	}

	public BaseActiveSkillData skillData {
		get {
			return _skillSet.skillData;
		}
	}
	
	public int acquiredLevel {
		get {
			return _skillSet.acquiredLevel;
		}
	}
	
	public int skillEntryNumber {
		get {
			return _skillEntryNumber;
		}
		set {
			_skillEntryNumber = value;
		}
	}

    public int skillSpriteIndex
    {
        get
        {
            return _skillSet.skillData.skillSpriteIndex;
        }
    }
	
	public IBehaviorModuleListener behaviorListerner {
		set {
			_behaviorListener = value;
		}
	}
	
	public float totalCoolTime {
		get {
			// The cheat setting overrides everything with a fixed 1.
			if (CheatSetting.skillCooltimeOne) {
				return 1f;
			}
			
			// Example: a default of 10 with added -20 gives 10 * 0.8 = 8. A default of 2 with
			// added -60 gives 0.8, which the floor below raises to 1, the smallest value returned.
			float time = _defaultCoolTime * (1f + _addedCoolTimePercent * 0.01f);
			if (1f > time) {
				time = 1f;
			}
			return time;
		}
	}
	
	public bool isAvailableToChangeTarget {
		get {
			return _isAvailableToChangeTarget;
		}
	}
	
	public bool isUnbeatable {
		get {
			return _isUnbeatable;
		}
	}

    public bool isAuto {
        get {
            return _isAuto;
        }
        set {
            _isAuto = value;
        }
    }

    public bool isRunning {
        get {
            return _isRunning;
        }
        set {
            _isRunning = value;
        }
    }
	
	public abstract void Init(CharacterBehaviorController invokerController, ActiveSkillSet skillSet);
	
	public abstract void Invoke(Transform target, IBehaviorModuleListener listener);
	
	
	
	private void AddClips()
	{
		// Tolerates null, but subclass PlayAnimation reads _aniDataArray.Length, so clips must be
		// assigned before Init for a skill to run.
		if (_aniDataArray != null) {
			foreach (CherryAnimationData aniData in _aniDataArray)
				_animationModule.AddClip(aniData);
		}
	}
	
	
	public virtual void ReleaseSelf()
	{
		if (_effects != null) {
			foreach (EffectExecuter effect in _effects) {
				effect.ReleaseSelf();
			}
			_effects = null;
		}

		if (_sendingData != null) {
			_sendingData.ReleaseSelf();
			_sendingData = null;
		}
		
		_skillSet = null;
		_attackModule = null;
		_animationModule = null;
		_moveModule = null;
		_invokerTransform = null;
		_invokerController = null;
		_invokerCollider = null;
		_invokerRenderer = null;
		_targetTransform = null;
		_targetController = null;
		_targetRenderer = null;
		_targetCollider = null;
		_behaviorListener = null;
		_statusData = null;
		_aniDataArray = null;
		
		_effectOffsets = null;
	}
	
	
	protected void BaseInit(CharacterBehaviorController invokerController, ActiveSkillSet skillSet)
	{
		_invokerController = invokerController;
		_invokerTransform = _invokerController.selfTransform;
		_invokerCollider = _invokerController.selfCollider;
		_invokerRenderer = _invokerController.selfRenderer;
		_animationModule = _invokerController.animationModule;
		_attackModule = _invokerController.attackModule;
		_moveModule = _invokerController.moveModule;
		_statusData = _invokerController.statusData;
		_skillSet = skillSet;
		_defaultCoolTime = skillSet.skillData.coolTime;
		_addedCoolTimePercent = 0f;
		_addedPowerPercent = 0f;
		
		if (invokerController.characterData.mercenaryId != MercenaryId.None) {
			// The cool-time bonus sums the skill set's extra, the common passive value and the
			// data's coolTimePercent; the power bonus takes only the first two kinds.
			_addedCoolTimePercent = skillSet.additionalCoolTime + CommonPassiveValue.percentSkillCoolTime + skillSet.skillData.coolTimePercent;
			_addedPowerPercent = skillSet.additionalPower + CommonPassiveValue.percentSkillPower;
		}
		
		AddClips();
	}
	
	public virtual void Stop()
	{
		Stop(false);
	}

	public virtual void Stop(bool isForced)
	{
		// A forced stop always ends the skill; otherwise only skills that are not unbeatable are
		// ended.
		if (_isUnbeatable == false || isForced) {
			EndSkill();
		}
	}
	
	public virtual void DeactivateAuto() { }
	
	protected abstract void EndSkill();
}
