/*
 * Drives one pooled projectile from launch to removal. Fire loads the shot from FireData, places
 * and orients it, then either plays a random appear clip or calls Move at once; the End event of
 * that clip, received through ReceiveAnimationEvent, also calls Move. Move plays the run clip,
 * attaches run effects and hands the path to MoveModule. MoveModule's CompleteMove callback then
 * plays a two-part bomb clip, or checks collision and plays a disappear clip. The End of the final
 * clip calls Reset, which hides and deactivates the object and marks it available to the pool
 * again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using EasyMotion2D;

public sealed class ProjectileController : MonoBehaviour, IAnimationModuleListener, IBehaviorModuleListener
{
    #region Member Variables
    private ProjectileData				_data;
    private FireData					_fireData;

    /// <summary>
    /// World-space point that MoveModule travels to; this is separate from the FireData land
    /// positions used for the ground track.
    /// </summary>
    private Vector3						_destination;

    /// <summary>
    /// True while the projectile is idle in the pool. Fire clears it and Reset sets it, and the
    /// manager only fires controllers for which it is true.
    /// </summary>
    private bool						_isAvailable;
    private bool						_isPiercing;
    /// <summary>
    /// When set, a piercing shot may hit the same target again on every poll instead of only once.
    /// </summary>
    private bool						_duplicationHit;

    private float						_piercingIntervalTime;
    /// <summary>
    /// Distance reserved for the second leg of a bounding shot; CalculateSpeed sets it and
    /// CheckBounding reads it.
    /// </summary>
    private float						_boundingPoint;

    private Transform					_selfTransform;

    private CharacterBehaviorController	_targetController;

    private SpriteRenderer				_renderer;

    private MoveModule					_moveModule;
    private AnimationModule				_animationModule;

    private InvokerData					_sendingData;

    private EffectExecuter				_specialHitEffect;

    private SpriteRenderModeSetting		_renderModeAlpha;
    private SpriteRenderModeSetting		_renderModeAdditive;

    /// <summary>
    /// Targets already hit during the current piercing flight; the list is cleared when
    /// CheckPiercing starts.
    /// </summary>
    private List<CharacterBehaviorController>	_collisionedCharacterList;
    /// <summary>
    /// Holds the controllers returned by the run effects in Move; Reset resets and clears them.
    /// </summary>
    private List<EffectChannelController>		_runEffectController;	//비행 효과 리스트

    private IBehaviorModuleListener		_behaviorListener;
    #endregion

    #region Properties
    public bool isAvailable { get { return _isAvailable; } }
    public float piercingIntervalTime { set { _piercingIntervalTime = value; } }
    #endregion

    #region Functions
    #region Unity Callback
    /// <summary>
    /// Caches components once. MoveModule may sit on a child, while AnimationModule and
    /// SpriteRenderer must be on this object. The default poll interval is 0.05 s.
    /// </summary>
    void Awake()
	{
		_selfTransform = transform;

		_moveModule = _selfTransform.GetComponentInChildren<MoveModule>();
		_animationModule = _selfTransform.GetComponent<AnimationModule>();
		_renderer = _selfTransform.GetComponent<SpriteRenderer>();

        _collisionedCharacterList = new List<CharacterBehaviorController>();
        _runEffectController = new List<EffectChannelController>();

        _isAvailable = true;

		_piercingIntervalTime = 0.05f;

        _moveModule.Init(null);
	}

    void OnDestroy()
    {
        ReleaseSelf();
    }
    #endregion


    #region Member Functions
    /// <summary>
    /// Called from OnDestroy: stops the module coroutines, clears the renderer and drops all
    /// references.
    /// </summary>
    public void ReleaseSelf()
	{
        if (null != _collisionedCharacterList) { _collisionedCharacterList.Clear(); _collisionedCharacterList = null; }

        if (null != _animationModule) { _animationModule.StopAllCoroutines(); _animationModule = null; }
        if (null != _moveModule) { _moveModule.StopAllCoroutines(); _moveModule = null; }
        if (null != _renderer) { _renderer.Clear(); _renderer = null; }

        _selfTransform = null;
        _data = null;
        _fireData = null;
        _targetController = null;
        _sendingData = null;
        _specialHitEffect = null;
        _behaviorListener = null;
	}

	/// <summary>
	/// Returns the projectile to the pool: restores defaults, parks it at Values.HIDE_POSITION,
	/// resets run effects, stops coroutines including piercing polls, and deactivates the object
	/// tree. Fire reactivates it.
	/// </summary>
	private void Reset()
	{
        _isAvailable = true;

        _data = null;
        _fireData = null;

        _destination = Vector3.zero;

        _isPiercing = false;
        _piercingIntervalTime = 0.05f;

        _duplicationHit = false;

        _targetController = null;

        _sendingData = null;

        _specialHitEffect = null;

        _behaviorListener = null;

        _selfTransform.position = Values.HIDE_POSITION;
        _selfTransform.localEulerAngles = Vector3.zero;

        _collisionedCharacterList.Clear();

        if (null != _runEffectController)
        {
            foreach (EffectChannelController effectController in _runEffectController)
            {
                effectController.Reset();
            }
            _runEffectController.Clear();
        }

        StopAllCoroutines();

        gameObject.SetActiveRecursively(false);
	}
	
	public void Fire(FireData fireData, IBehaviorModuleListener listener)
	{
		// Reactivates the object first so its components and coroutines work on the pooled
		// instance.
		gameObject.SetActiveRecursively(true);

        _fireData = fireData;
        _data = _fireData.projectileData;

        // Clears the previous shot's clips, then registers every clip this shot may play.
        _animationModule.Clear(); 
		_animationModule.AddClip(_data.runAni);
		_animationModule.AddClip(_data.appearAni);
		_animationModule.AddClip(_data.disappearAni);
		_animationModule.AddClip(_data.bombReadyAni);

        _targetController = _fireData.target;

        _sendingData = _fireData.sendingData;

        _destination = _fireData.destination;

        _specialHitEffect = _fireData.hitEffect;

        _isPiercing = _fireData.isPiercing;

        _duplicationHit = _fireData.duplicationHit;

        _isAvailable = false;
                
		_behaviorListener = listener;

        // The start point is the land position plus startOffset scaled per axis by the invoker's
        // scale, so an invoker flipped to scale.x -1 mirrors the x offset.
        Transform invokerTransform = _sendingData.invokerController.selfTransform;
        Vector3 startPosition = _fireData.startLandPosition;
        startPosition.x += _fireData.startOffset.x * invokerTransform.localScale.x;
        startPosition.y += _fireData.startOffset.y * invokerTransform.localScale.y;
        _selfTransform.position = startPosition;

		// Faces left when starting to the right of the destination, making scale.x equal to
		// -|scale.x|; for example, start x 400 and destination x 100 give -1.
		int headingDirection = 1;
        if (_selfTransform.position.x > _destination.x) headingDirection = -1;

        // Scale and draw depth both come from the start land y through CommonMethod.
        Vector3 scale = CommonMethod.CheckScale(_fireData.startLandPosition.y);
        scale.x = Mathf.Abs(scale.x) * headingDirection;

        _selfTransform.localScale = scale;

        _renderer.depth = CommonMethod.CheckDepth(_fireData.startLandPosition.y);

		if(null == _data.appearAni)
		{
			Move();
		}
		else
		{
			// Random.Range with int bounds excludes the upper bound, so the index covers 0 to
			// Length-1. The clip's render mode selects alpha-blend or additive rendering, and this
			// controller listens for the clip's End event to call Move.
			int length = _data.appearAni.Length;
			int index = UnityEngine.Random.Range(0, length);
			
			if(_data.appearAni[index].renderMode == SpriteRenderModeType.AlphaBlend)
			{
				_renderer.renderMode = Values.RenderModeAlphaBlend;
			}
			else
			{
				_renderer.renderMode = Values.RenderModeAdditive;
			}
			_animationModule.Play(_data.appearAni[index], this);
		}
	}
	
	/// <summary>
	/// 이동을 시작한다. 
	/// </summary>
	void Move()
	{ 
		if(_data.runAni.renderMode == SpriteRenderModeType.AlphaBlend)
		{
			_renderer.renderMode = Values.RenderModeAlphaBlend;
		}
		else
		{
			_renderer.renderMode = Values.RenderModeAdditive;
		}

		// Stops the appear clip before playing the run clip with this controller as listener, so
		// its events reach ReceiveAnimationEvent.
		_animationModule.Stop();
		_animationModule.Play(_data.runAni, this);

        if (null != _data.runEffects)
        {
            foreach (EffectExecuter effect in _data.runEffects)
            {
                // Each run effect is shown attached to this transform, and its controller is kept
                // so Reset can reset it.
                _runEffectController.Add(effect.Show(Vector3.zero, _selfTransform, null));
            }
        }

        MovingDirectionSetting movingDirection = MovingDirectionSetting.Default;
        if (_data.isRotation) movingDirection = MovingDirectionSetting.Rotation;

        Vector3 startLandPosition = _fireData.startLandPosition;
        // Speed is computed from the land start before the x offset is added below. Only the x
        // offset is applied to the ground track passed to MoveModule.
        int speed = CalculateSpeed(startLandPosition, _destination, _fireData.isBounding);

        Transform invokerTransform = _sendingData.invokerController.selfTransform;
        startLandPosition.x += _fireData.startOffset.x * invokerTransform.localScale.x;

        _moveModule.SetLandPositionData(startLandPosition, _fireData.destinationLandPosition, _fireData.heightOffset);

        _moveModule.Move(_destination, speed, MovingType.None, movingDirection, false, this);

        // Piercing shots poll for hits at the FireData interval; CompleteMove and Reset end the
        // loop through StopAllCoroutines.
        if (_fireData.isPiercing)
        {
            _piercingIntervalTime = _fireData.piercingIntervalTime;
            StartCoroutine(CheckPiercing());
        }
    }

    /// <summary>
    /// Non-bounding shots use ProjectileData.speed. Bounding shots pick _boundingPoint by distance
    /// (under 200: 50, under 500: 100, otherwise 150) and run the first leg at twice the remaining
    /// distance. For example, distance 300 gives _boundingPoint 100 and speed (300 - 100) * 2 =
    /// 400. The int cast truncates.
    /// </summary>
    private int CalculateSpeed(Vector3 startPosition, Vector3 destination, bool isBounding)
    {
        int speed = _data.speed;
        if (isBounding)
        {
            float distance = Vector3.Distance(startPosition, destination);

            _boundingPoint = 0;

            if (200.0f > distance)
            {
                _boundingPoint = 50.0f;
            }
            else if (500.0f > distance)
            {
                _boundingPoint = 100.0f;
            }
            else
            {
                _boundingPoint = 150.0f;
            }
             speed = (int)((distance - _boundingPoint) * 2);
        }        
       
        return speed;
    }

	/// <summary>
	/// 이동 중 최상단 도달시점에 중간 도달 거리만큼 이동하게 만든다.
	/// </summary>
	void CheckBounding()
	{  
        // Switches the move speed to twice _boundingPoint when a Bounding animation event arrives;
        // with _boundingPoint 100 the speed becomes 200.
        int speed = (int)(_boundingPoint * 2);
        _moveModule.movingSpeed = speed;
	}

    /// <summary>
    /// Plays bombReadyAni[0] with no listener, so its End is ignored, waits 1.5 s, then plays
    /// bombReadyAni[1] with this controller as listener. The End of that second clip triggers
    /// ShowBoomEffect and Reset, so at least two clips are needed.
    /// </summary>
    IEnumerator PlayBombReadyAnimation()
    {
        _animationModule.Play(_data.bombReadyAni[0], null);

        yield return new WaitForSeconds(1.5f);

        _animationModule.Play(_data.bombReadyAni[1], this);
    }

	void ShowBoomEffect()
	{
        // Without a special hit effect there is no explosion, and no flash or shake either.
        if (null == _specialHitEffect) return;

        if (_sendingData.flashEffect)
        {
            ImageEffect.instance.ScreenFlash(0.4f);
        }
        if (_sendingData.shakeEffect)
        {
            ImageEffect.instance.ScreenShaken(12);
        }

		Vector3 position = _selfTransform.position;
		Vector3 scale = _selfTransform.localScale;
		int depth = _renderer.depth;		

		// The explosion is shown at the projectile's own position and scale with direction 1,
		// three depth units below its renderer.
		_specialHitEffect.Show(position, scale, 1, depth - 3);
	}
	
	/// <summary>
	/// 타격했을 때 각각 유닛 타입에 맞는 타격 효과를 붙여준다.
	/// </summary>
	/// <param name="target">Target.</param>
	void ShowHitEffect(CharacterBehaviorController target)
	{
        if (_sendingData.flashEffect)
        {
			ImageEffect.instance.ScreenFlash(0.4f);		
        }
        if (_sendingData.shakeEffect)
        {
            ImageEffect.instance.ScreenShaken(12);
        }
		
		// Direction comes from the sign of the invoker's x scale, not the projectile's.
		int direction = CommonMethod.CheckDirection( _sendingData.invokerTransform.localScale.x );
        Vector3 position = target.selfTransform.position;
        // For non-land destinations the effect rises to the collider center; for example, center.y
        // 50 with scale.y 2 lifts it by 100.
        if (_fireData.destinationType != FireDestinationType.Land)
        {
            position.y += target.selfCollider.center.y * target.selfTransform.localScale.y;
        }

        if (null != _specialHitEffect)
		{
            // Attaching effects are parented to the target at zero offset. Other effects are
            // placed at the computed position with the target's scale, three depth units below the
            // target.
            if (_specialHitEffect.isAttachingParent)
            {
                _specialHitEffect.Show(Vector3.zero, target.selfTransform);
            }
            else
            {
                _specialHitEffect.Show(position, target.selfTransform.localScale, direction, target.selfRenderer.depth - 3);            
            }
		}
		else
		{
			EffectExecuter[] hitEffect = _data.hitEffects;
            if (null != hitEffect)
            {
                // Critical hits use criHitEffects when present, and one effect is picked at random
                // from the chosen array.
                if (_sendingData.critical && null != _data.criHitEffects) hitEffect = _data.criHitEffects;
                int index = UnityEngine.Random.Range(0, hitEffect.Length);
                hitEffect[index].Show(position, direction, target.selfRenderer.depth - 3);
            }
		}
	}

    /// <summary>
    /// 충돌 체크
    /// </summary>
	void CheckCollision()
	{
        // There is nothing to deliver when no shot is loaded, as after Reset.
        if (null == _sendingData) return;

		float effectiveRangeX	= _data.effectiveRangeX;
		float effectiveRangeY	= _data.effectiveRangeY;
		// Distances are measured from MoveModule's current land position, the ground point under
		// the projectile, not from its drawn position.
		float startPositionX = _moveModule.currentLandPosition.x;
        float startPositionY = _moveModule.currentLandPosition.y;

		if(_isPiercing)
		{
            CharacterBehaviorController invoker = _sendingData.invokerController;
            CharacterBehaviorController[] opponents = invoker.stageManager.GetOpponentCharacterList(invoker.belongForceType);

            for (int i = 0; i < opponents.Length; ++i)
            {
                CharacterBehaviorController target = opponents[i];

				float distanceX = Mathf.Abs(startPositionX - target.selfTransform.position.x);
				float distanceY	= Mathf.Abs(startPositionY - target.selfTransform.position.y);
				float halfSizeX	= target.halfSizeX;
				float halfSizeY	= target.halfSizeY;

				// Box test: a hit needs both axis distances to fit within the effective range plus
				// the target's half size, and the target must report itself available.
				if(distanceX <= effectiveRangeX + halfSizeX && distanceY <= effectiveRangeY + halfSizeY && target.IsAvailableTarget())
                {
                    // Without duplication hits each target is hit once per flight; with it, every
                    // overlapping poll hits again.
                    if (_duplicationHit || !_collisionedCharacterList.Contains(target) )
				    {
                        _collisionedCharacterList.Add(target);
					    ShowHitEffect(target);
					    target.OnHit(_sendingData);
				    }
                }

                opponents[i] = null;
			}
		}
		else
		{
            if (null != _targetController)
            {
                // Non-piercing shots test only the fired target. Zero or negative ranges fall back
                // to 150 by 100, so with halfSizeX 40 a target is hit within 190 on x.
                if (0 >= effectiveRangeX) effectiveRangeX = 150;
                if (0 >= effectiveRangeY) effectiveRangeY = 100;

				float distanceX = Mathf.Abs(startPositionX - _targetController.selfTransform.position.x);
				float distanceY	= Mathf.Abs(startPositionY - _targetController.selfTransform.position.y);
				float halfSizeX	= _targetController.halfSizeX;
				float halfSizeY	= _targetController.halfSizeY;

				if(distanceX <= effectiveRangeX + halfSizeX && distanceY <= effectiveRangeY + halfSizeY)
                {
                    if (_targetController.IsAvailableTarget())
                    {
                        ShowHitEffect(_targetController);
                        _targetController.OnHit(_sendingData);
                    }
				}
			}	
		}
	}

	IEnumerator CheckPiercing()
	{
        // Starts each piercing flight with an empty hit list, then polls until StopAllCoroutines
        // ends the loop.
        _collisionedCharacterList.Clear();

		while(true)
		{
			CheckCollision();
			yield return new WaitForSeconds(_piercingIntervalTime);
		}
	}

    #endregion


    #region Implement IAnimationModuleListener
    /// <summary>
    /// Only End and Bounding events are handled. An End is matched against the shot's clips in the
    /// order appear, second bomb clip, disappear, and the first match decides the result: Move,
    /// explosion plus Reset, or Reset. An End arriving after Reset finds _data null and is ignored.
    /// </summary>
    public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
    {
        switch (evt.eventType)
        {
            case CherryEventType.End:
                if (null != _data)
                {
                    if (null != _data.appearAni)
                    {
                        for (int i = 0, length = _data.appearAni.Length; i < length; ++i)
                        {
                            if (_data.appearAni[i].Equals(aniData))
                            {
                                Move();
                                return;
                            }
                        }
                    }

                    if (null != _data.bombReadyAni && 1 < _data.bombReadyAni.Length && _data.bombReadyAni[1].Equals(aniData))
                    {
                        ShowBoomEffect();
                        Reset();
                        return;
                    }

                    if (null != _data.disappearAni)
                    {
                        for (int i = 0, length = _data.disappearAni.Length; i < length; ++i)
                        {
                            if (_data.disappearAni[i].Equals(aniData))
                            {
                                Reset();
                                return;
                            }
                        }
                    }
                }
                break;

            case CherryEventType.Bounding:
                CheckBounding();
                break;
        }
    }
    #endregion

    #region IBehaviorModuleListener
    public void CompleteMove(CharacterBehaviorController moverController)
    {
        // Stops piercing polls and any other coroutines before forwarding the callback to the
        // listener given to Fire.
        StopAllCoroutines();

        if (null != _behaviorListener)
        {
            _behaviorListener.CompleteMove(moverController);
        }

        if (null != _data)
        {
            if (null != _data.bombReadyAni)
            {
                // Depth is refreshed from the landing y because the projectile has moved since
                // Fire set it.
                _renderer.depth = CommonMethod.CheckDepth(_selfTransform.position.y);
                StartCoroutine(PlayBombReadyAnimation());
            }
            else
            {
                // Non-bomb shots check for a hit once on arrival; the bomb path does not call this
                // check here.
                CheckCollision();

                if (null == _data.disappearAni)
                {
                    Reset();
                }
                else
                {
                    // A random disappear clip plays with this controller as listener; its End
                    // reaches ReceiveAnimationEvent, which calls Reset.
                    int length = _data.disappearAni.Length;
                    int index = UnityEngine.Random.Range(0, length);

                    if (_data.disappearAni[index].renderMode == SpriteRenderModeType.AlphaBlend)
                    {
                        _renderer.renderMode = Values.RenderModeAlphaBlend;
                    }
                    else
                    {
                        _renderer.renderMode = Values.RenderModeAdditive;
                    }
                    _animationModule.Play(_data.disappearAni[index], this);
                }
            }
        }
    }
    
    /// <summary>
    /// The remaining listener callbacks are empty; a projectile reacts only to move completion and
    /// animation events.
    /// </summary>
    public void CompleteOneAttack(CharacterBehaviorController invokerController)
    {
    }

    public void OnOneAttaking(CharacterBehaviorController invokerController)
    {
    }

    public void CompleteSkill(CharacterBehaviorController invokerController, SkillId skillId)
    {
    }

    public void CompleteHit(CharacterBehaviorController hittedController)
    {
    }

    public void CompleteAppear(CharacterBehaviorController selfController)
    {
    }

    public void StartSkill(CharacterBehaviorController invokerController, SkillId skillId, int skillEntryNumber, bool isUnbeatable)
    {
    }

    public void CancelBehavior(CharacterBehaviorController invokerController, ConditionType condition)
    {
    }

    public void ChangeCondition(ConditionType condition)
    {
    }
    #endregion Implement IBehaviorModuleListener

    #endregion Functions    
}
