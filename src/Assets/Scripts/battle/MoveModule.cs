/*
 * Moves the parent transform toward a destination point, one frame at a time, and keeps its sprite
 * depth and scale tied to its height on the field. Every public Move overload funnels into the
 * private Move. That method clamps the target, works out per-axis speed weights, sets facing and
 * picks the walk or run clip. Update then calls UpdatePosition until the mover is within 0.1
 * units, and EndMove reports completion to the controller and listener. Teleport skips Update and
 * runs on two animation clips, chained through ReceiveAnimationEvent. Reserve stores one pending
 * move, which MoveReserved later starts with a speed taken from a StatusData.
 */
using UnityEngine;
using EasyMotion2D;

/// <summary>
/// Must sit on a child object, because Awake reads the character's controller, renderer and
/// AnimationModule from transform.parent. The AttackModule must be on this same object.
/// </summary>
public class MoveModule : MonoBehaviour, IAnimationModuleListener
{
    /// <summary>
    /// Floor applied to every requested speed, both by the Move overload that takes a speed and by
    /// the movingSpeed setter.
    /// </summary>
    private const int MIN_MOVE_SPEED = 20;
    /// <summary>
    /// Fraction above the default speed at which a Default-type walk switches to the run clip.
    /// </summary>
    private const float PERCENT_FOR_CHANGING_TO_RUNNING = 0.4f;
    
    private CherryAnimationData[] _moveAniDataArray = null;
    private CherryAnimationData[] _teleportAniDataArray = null;
    private AnimationModule _animationModule = null;
    private AttackModule _attackModule = null;
    private Transform _moverTransform = null;
    private CharacterBehaviorController _moverController = null;
    private EasyMotion2D.SpriteRenderer _moverRenderer = null;
    
    /// <summary>
    /// Taken from module data in Init; Default requests resolve to this type in PlayAnimation.
    /// </summary>
    private MovingType _defaultMovingType;
    private int _defaultSpeed;
    /// <summary>
    /// True when a concrete type (walk, run or teleport) was requested, so Resume and the
    /// movingSpeed setter must not re-pick the clip from speed.
    /// </summary>
    private bool _isFixedMovingType = false;
    private MovingType _currentMovingType;
    
    private Vector3 _destination;
    private int _fieldHeightMin = 0;
    private int _fieldHeightMax = 0;
    /// <summary>
    /// Inclusive counts, hence the +1 in Init; both are used to map y onto a depth.
    /// </summary>
    private int _fieldHeightRange = 0;
    private int _depthRange = 0;
    /// <summary>
    /// Per-axis fractions of the speed, set in Move so that both axes arrive at the same time.
    /// </summary>
    private float _weightX = 0f;
    private float _weightY = 0f;
    private int _movingSpeed;
    
    private bool _isMoving = false;
    private bool _isPaused = false;
    
    /// <summary>
    /// Only one pending move is held; a later Reserve overwrites the earlier one.
    /// </summary>
    private bool _isReserved = false;
    private Vector3 _reservedDestination;
    private MovingType _reservedMovingType;
    private IBehaviorModuleListener _reservedListener = null;
    
    private IBehaviorModuleListener _behaviorListener = null;
    
    private HPBar _hpBar = null;
    /// <summary>
    /// Subtracted from y before depth is computed, so an offset mover sorts as if it stood lower.
    /// </summary>
    private float _positionOffsetYForDepth = 0f;
    
    //게임오브젝트 움직임에 사용
    private bool _isPlayingObject = false;
    /// <summary>
    /// Separate "ground" track used when SetLandPositionData has been called; depth and scale then
    /// follow this instead of the transform.
    /// </summary>
    private Vector3 _destinationLandPosition;
    private Vector3 _currentLandPosition;
    /// <summary>
    /// Land y change per unit of x step, fixed when the land path is set.
    /// </summary>
    private float _landWeightY = 0.0f;
    
    //Teleport Animation
    private int _endDirection = 0;
    
    void Awake()
    {
        // Assumes a parent exists; every later method reads these cached components.
        _moverTransform = transform.parent;
        _moverController = _moverTransform.GetComponent<CharacterBehaviorController>();
        _moverRenderer = _moverTransform.GetComponent<EasyMotion2D.SpriteRenderer>();
        _animationModule = _moverTransform.GetComponent<AnimationModule>();
        
        // Starting with the destination at the current position keeps destination-based checks
        // harmless before the first Move.
        _destination = _moverTransform.position;
        
        _attackModule = this.GetComponent<AttackModule>();
    }
    
    void Start()
    {
        UpdateDepth();
        UpdateScale();
    }
    
    void Update()
    {
        // Teleport sets _isMoving too, but its position changes come from animation events, so it
        // is excluded here.
        if (_isMoving && !_isPaused && _currentMovingType != MovingType.Teleport)
        {
            UpdatePosition();
        }
    }
    
    private void OnDestroy()
    {
        ReleaseSelf();
    }
    
    public void ReleaseSelf()
    {
        // Clears coroutines and drops every cached reference. After this, methods that touch the
        // transform or the animation module will fail.
        StopAllCoroutines();
        
        _moveAniDataArray = null;
        _teleportAniDataArray = null;
        _animationModule = null;
        _attackModule = null;
        _moverTransform = null;
        _moverController = null;
        _moverRenderer = null;
        
        _behaviorListener = null;
        _reservedListener = null;
        
        _hpBar = null;
    }
    
    /// <summary>
    /// Turns on land tracking for the rest of this component's life. For example, start (0,0) and
    /// end (200,50) give a slope of 50/200 = 0.25, so each x step of 4 moves land y by 1. When x
    /// does not change, the slope falls back to 1 so there is no division by zero.
    /// </summary>
    public void SetLandPositionData(Vector3 startLandPosition, Vector3 endLandPosition, float height)
    {
        _isPlayingObject = true;
        
        _currentLandPosition = startLandPosition;
        _destinationLandPosition = endLandPosition;
        
        float diffLandX = Mathf.Abs(_destinationLandPosition.x - startLandPosition.x);
        float diffLandY = Mathf.Abs(_destinationLandPosition.y - startLandPosition.y);
        _landWeightY = 1.0f;
        if (diffLandX != 0)
        {
            _landWeightY = diffLandY / diffLandX;
        }
    }
    
    //========================================================
    // Initialize
    //========================================================
    public void Init(CharacterModuleData moduleData)
    {
        // With null data, no clips are registered and the default moving type keeps its previous
        // value, but field ranges and speed are still set up.
        if (moduleData != null)
        {
            _moveAniDataArray = moduleData.moveAnimations;
            
            if (_moveAniDataArray != null)
            {
                foreach (CherryAnimationData ani in _moveAniDataArray)
                {
                    // Clips must be registered with the AnimationModule here so that PlayAnimation
                    // and Teleport can play them later.
                    _animationModule.AddClip(ani);
                }
            }
            
            _teleportAniDataArray = moduleData.teleportAnimations;
            
            if (_teleportAniDataArray != null)
            {
                foreach (CherryAnimationData ani in _teleportAniDataArray)
                {
                    _animationModule.AddClip(ani);
                }
            }
            
            _defaultMovingType = moduleData.defaultMoveType;
        }
        
        _fieldHeightMin = Values.FIELD_HEIGHT_MIN;
        _fieldHeightMax = Values.FIELD_HEIGHT_MAX;
        // For example, a min of 0 and a max of 99 give a range of 100.
        _fieldHeightRange = _fieldHeightMax - _fieldHeightMin + 1;
        _depthRange = Values.CHARACTER_MAX_DEPTH - Values.CHARACTER_MIN_DEPTH + 1;
        _positionOffsetYForDepth = 0f;
        
        if (null != _moverController)
        {
            // The default speed is the baseline used in PlayAnimation to decide when a Default
            // move becomes a run.
            _defaultSpeed = _moverController.characterData.status.defaultMov;
        }
    }
    
    //========================================================
    // Update
    //========================================================
    private void UpdateDirection()
    {
        float currentXPosition = _moverTransform.position.x;
        float destinationXPosition = _destination.x;
        
        int direction = Values.RIGHT;
        
        // When x is equal, facing is left as it is rather than forced to the right.
        if (currentXPosition != destinationXPosition)
        {
            if (currentXPosition > destinationXPosition)
            {
                direction = Values.LEFT;
            }
            
            if (null != _moverController)
            {
                _moverController.ChangeDirection(direction);
            }
            else
            {
                // Without a controller, facing is the sign of the x scale, with its magnitude
                // kept.
                Vector3 scale = _moverTransform.localScale;
                scale.x = Mathf.Abs(scale.x) * direction;
                _moverTransform.localScale = scale;
            }
        }
    }
    
    public void UpdateScale()
    {
        float updatingYPosition = _moverTransform.position.y - _fieldHeightMin;
        if (_isPlayingObject)
        {
            updatingYPosition = _currentLandPosition.y - _fieldHeightMin;
        }
        // Lower y gives a larger scale, so nearer characters look bigger; the scale starts at 0.9
        // at the field minimum.
        float scale = 0.9f - updatingYPosition * 0.00057142857f;
        float scaleX = scale;
        float scaleY = scale;
        float scaleZ = scale;
        
        if (null != _moverController)
        {
            // The facing has to be read from the scale's sign before the scale is overwritten with
            // a positive value; ChangeDirection then restores it.
            int direction = Values.RIGHT;
            if (0 > _moverTransform.localScale.x)
            {
                direction = Values.LEFT;
            }
            
            _moverTransform.localScale = new Vector3(scaleX, scaleY, scaleZ);
            
            _moverController.ChangeDirection(direction);
        }
        else
        {
            // Without a controller, the sign of the old x scale is carried over by hand.
            if (0 > _moverTransform.localScale.x)
            {
                scaleX *= -1;
            }
            
            _moverTransform.localScale = new Vector3(scaleX, scaleY, scaleZ);
        }
    }
    
    public void UpdateDepth()
    {
        // The depth offset applies only to the transform path; land tracking ignores it.
        float updatingYPosition = _moverTransform.position.y - _fieldHeightMin - _positionOffsetYForDepth;
        if (_isPlayingObject)
        {
            updatingYPosition = _currentLandPosition.y - _fieldHeightMin;
        }
        
        // Maps y linearly into the depth band. For example, with a height range of 100, a depth
        // range of 10, a minimum depth of 0 and y = 55: 55 × 10 / 100 = 5.5, which truncates to 5.
        int tempDepth = ((int) (updatingYPosition * _depthRange / _fieldHeightRange) + Values.CHARACTER_MIN_DEPTH);
        
        // Clamping keeps positions outside the field range inside the valid depth band.
        if (Values.CHARACTER_MIN_DEPTH > tempDepth)
        {
            tempDepth = Values.CHARACTER_MIN_DEPTH;
        }
        
        if (Values.CHARACTER_MAX_DEPTH < tempDepth)
        {
            tempDepth = Values.CHARACTER_MAX_DEPTH;
        }
        
        _moverRenderer.depth = tempDepth;
        
        if (_hpBar != null)
        {
            // The HP bar is kept on the same depth as its owner.
            _hpBar.UpdateDepth(tempDepth);
        }
    }
    
    /// <summary>
    /// Clamps only y, to the field band; x is unbounded.
    /// </summary>
    public void LimiteDestination()
    {
        if (_destination.y > _fieldHeightMax)
        {
            _destination.y = _fieldHeightMax;
        }
        else if (_destination.y < _fieldHeightMin)
        {
            _destination.y = _fieldHeightMin;
        }
    }
    
    private void PlayAnimation(MovingType movingType)
    {
        _currentMovingType = movingType;
        
        // Default resolves to the configured type, and a Walk default is promoted to Run when the
        // speed is high enough. For example, a default speed of 100 gives a threshold of about
        // 140, so 150 runs while 120 walks.
        if (movingType == MovingType.Default)
        {
            _currentMovingType = _defaultMovingType;
            
            if (_defaultMovingType == MovingType.Walk)
            {
                int checkSpeed = (int)(_defaultSpeed * (1.0f + PERCENT_FOR_CHANGING_TO_RUNNING));
                if (checkSpeed < _movingSpeed)
                {
                    _currentMovingType = MovingType.Run;
                }
            }
        }
        
        CherryAnimationData walkAnimation = null;
        CherryAnimationData runAnimation = null;
            
        if (_moveAniDataArray != null)
        {
            // Index 0 is the walk clip and index 1 is the run clip. With one entry, Run plays
            // nothing.
            walkAnimation = _moveAniDataArray[0];
            
            if (1 < _moveAniDataArray.Length)
            {
                runAnimation = _moveAniDataArray[1];
            }
        }
        
        // Teleport and any other type fall through without playing a clip.
        switch (_currentMovingType)
        {
            case MovingType.Walk:
                if (walkAnimation != null)
                {
                    _animationModule.Play(walkAnimation, null);
                }
                break;
                
            case MovingType.Run:
                if (runAnimation != null)
                {
                    _animationModule.Play(runAnimation, null);
                }
                break;
        }
    }
    
    private void Move(Vector3 destination,
                      MovingType movingType,
                      MovingDirectionSetting directionSetting,
                      bool playingAnimation,
                      IBehaviorModuleListener listener)
    {
        // Set before the movable check, so a refused move still marks the type as fixed.
        _isFixedMovingType = true;
        
        // Characters whose data says they cannot move ignore the request entirely: no state
        // changes, and the listener gets no callback.
        if ((null != _moverController) && (_moverController.characterData != null) && (!_moverController.characterData.movable))
        {
            return;
        }
        
        if(movingType == MovingType.Teleport)
        {
            Teleport(destination, listener);
            return;
        }
        
        if(movingType == MovingType.Default)
        {
            _isFixedMovingType = false;
        }
        
        // A new move replaces the current one, so the old listener is told its move was cancelled
        // before being replaced.
        if (_isMoving)
        {
            if (_behaviorListener != null)
            {
                _behaviorListener.CancelBehavior(_moverController, ConditionType.Moving);
            }
        }
        
        _behaviorListener = listener;
        _isReserved = false;
        
        // Only x and y are copied; the z of the stored destination is kept.
        _destination.x = destination.x;
        _destination.y = destination.y;
        
        // Rotation moves may leave the field band; every other direction setting clamps y.
        if (directionSetting != MovingDirectionSetting.Rotation)
        {
            LimiteDestination();
        }
        
        _weightX = _weightY = 1.0f;
        
        float tempDistanceX = Mathf.Abs(_destination.x - _moverTransform.position.x);
        float tempDistanceY = Mathf.Abs(_destination.y - _moverTransform.position.y);
        
        // The longer axis gets weight 1 and the shorter one a ratio. For example, dx 100 and dy 50
        // give weightY 0.5, so both axes finish together. Equal distances, including zero, keep
        // both weights at 1.
        if (tempDistanceX > tempDistanceY)
        {
            _weightY = tempDistanceY / tempDistanceX;
        }
        else if (tempDistanceX < tempDistanceY)
        {
            _weightX = tempDistanceX / tempDistanceY;
        }
        
        if (directionSetting == MovingDirectionSetting.Rotation)
        {
            // Vector3.Angle is unsigned (0 to 180), so the sign is flipped when the target is
            // below, giving a full z rotation toward it.
            float angle = Vector3.Angle(_destination - _moverTransform.position, Vector3.right);
            
            if (_destination.y < _moverTransform.position.y)
            {
                angle *= -1;
            }
            
            _moverTransform.localEulerAngles = new Vector3(0, 0, angle);
        }
        else if (directionSetting == MovingDirectionSetting.Default)
        {
            UpdateDirection();
        }
        
        _isMoving = true;
        
        if (playingAnimation)
        {
            PlayAnimation(movingType);
        }
        
        // Depth and scale are refreshed immediately, so the first frame already matches the
        // current position.
        UpdateDepth();
        UpdateScale();
    }
    
    public void Move(Vector3 destination,
                     int movingSpeed,
                     MovingDirectionSetting directionSetting,
                     bool playingAnimation,
                     IBehaviorModuleListener listener = null)
    {
        Move(destination, movingSpeed, MovingType.Default, directionSetting, playingAnimation, listener);
    }
    
    public void Move(Vector3 destination, int movingSpeed, MovingType movingType,
                     MovingDirectionSetting directionSetting, bool playingAnimation, IBehaviorModuleListener listener)
    {
        // Clamped here before the private Move, so PlayAnimation sees the final speed.
        _movingSpeed = movingSpeed;
        
        if (_movingSpeed < MIN_MOVE_SPEED)
        {
            _movingSpeed = MIN_MOVE_SPEED;
        }
        
        Move(destination, movingType, directionSetting, playingAnimation, listener);
    }
    
    public void Move(Vector3 destination, int movingSpeed, IBehaviorModuleListener listener)
    {
        Move(destination, movingSpeed, MovingType.Default, listener);
    }
    
    public void Move(Vector3 destination, int movingSpeed, MovingType movingType, IBehaviorModuleListener listener)
    {
        Move(destination, movingSpeed, movingType, MovingDirectionSetting.Default, true, listener);
    }
    
    public void Teleport(Vector3 destination, IBehaviorModuleListener listener)
    {
        Teleport(destination, 0, listener);
    }
    
    public void Teleport(Vector3 destination, int endDirection, IBehaviorModuleListener listener)
    {
        // Without teleport clips the call does nothing and the listener is never notified.
        if(_teleportAniDataArray == null)
            return;
        
        _isFixedMovingType = true;
        _isMoving = true;
        _destination = destination;
        _endDirection = endDirection;
        _behaviorListener = listener;
        _currentMovingType = MovingType.Teleport;
        
        // This component is passed as the event listener, so the End event of clip 0 arrives in
        // ReceiveAnimationEvent.
        _animationModule.Play(_teleportAniDataArray[0], this);
        
        if (null != _moverController)
        {
            _moverController.buffModule.FadeOutBuffEffect();
        }
    }
    
    private void EndTeleportStartingAni()
    {
        // Runs when the departure clip ends: it sets facing, jumps the transform to the stored
        // destination, then plays the arrival clip, whose End event calls EndMove.
        int direction = _endDirection;
        if(direction == 0)
        {
            // When x is equal, the current x scale is handed to CommonMethod.CheckDirection.
            if (_moverTransform.position.x < destination.x)
                direction = 1;
            else if(_moverTransform.position.x > destination.x)
                direction = -1;
            else
                direction = CommonMethod.CheckDirection(_moverTransform.localScale.x);
        }
        
        if (null != _moverController)
        {
            _moverController.ChangeDirection(direction);
        }
        else
        {
            Vector3 scale = _moverTransform.localScale;
            scale.x = Mathf.Abs(scale.x) * direction;
            _moverTransform.localScale = scale;
        }
        
        // The whole stored destination is assigned, including z, unlike the walking path, which
        // writes z as 0.
        _moverTransform.position = _destination;
        UpdateDepth();
        UpdateScale();
        
        _animationModule.Play(_teleportAniDataArray[1], this);
        
        if (null != _moverController)
        {
            _moverController.buffModule.FadeInBuffEffect();
        }
    }
    
    public void Stop()
    {
        // The listener is told about the cancel but stays assigned. A later Move replaces it, and
        // calling Stop again while idle sends nothing.
        if (_isMoving)
        {
            if (_behaviorListener != null)
            {
                _behaviorListener.CancelBehavior(_moverController, ConditionType.Moving);
            }
        }
        
        _isMoving = false;
        _isPaused = false;
    }
    
    public void Pause()
    {
        _isPaused = true;
    }
    
    public void Resume()
    {
        _isPaused = false;
        
        // Moving is resumed only if the character can act, is not teleporting and still has an
        // unfinished move.
        if ((null == _moverController || !_moverController.cannotAction)
            && _currentMovingType != MovingType.Teleport
            && _isMoving)
        {
            // Only Default moves re-pick walk or run, since the speed may have changed while
            // paused.
            if (!_isFixedMovingType)
            {
                PlayAnimation(MovingType.Default);
            }
            
            // While attacking, the animation is restored but the Moving condition is not
            // re-announced.
            if (!_attackModule.isAttacking )
            {
                if (null != _moverController)
                {
                    _moverController.ChangeCondition(ConditionType.Moving);
                }
                
                if (_behaviorListener != null)
                {
                    _behaviorListener.ChangeCondition(ConditionType.Moving);
                }
            }
        }
    }
    
    public void MoveReserved(StatusData status)
    {
        if (_isReserved)
        {
            // The reservation is copied and cleared first, so a Reserve made during the Move call
            // is not wiped out afterwards.
            Vector3 reservedDestination = _reservedDestination;
            MovingType movingType = _reservedMovingType;
            IBehaviorModuleListener listener = _reservedListener;
            _isReserved = false;
            _reservedListener = null;
            
            // Run uses the default run speed and Walk the default walk speed; any other type,
            // including Default, uses the total speed.
            int movingSpeed = status.totalMov;
            switch (movingType)
            {
                case MovingType.Run:
                    movingSpeed = status.defaultRunMov;
                    break;
                    
                case MovingType.Walk:
                    movingSpeed = status.defaultMov;
                    break;
            }
            
            Move(reservedDestination, movingSpeed, movingType, listener);
        }
    }
    
    public void Reserve(Vector3 destination, MovingType movingType, IBehaviorModuleListener listener)
    {
        _isReserved = true;
        _reservedDestination = destination;
        _reservedMovingType = movingType;
        _reservedListener = listener;
    }
    
    public void CancelReserved()
    {
        _isReserved = false;
        // Resets the stored values to the current target and default type, so stale data is not
        // reused.
        _reservedDestination = _destination;
        _reservedMovingType = _defaultMovingType;
        _reservedListener = null;
    }
    
    //========================================================
    // Update Methods
    //========================================================
    
    public void UpdatePosition()
    {
        float distance = Vector3.Distance(_destination, _moverTransform.position);
        
        // Within 0.1 units the mover snaps to the target and the move ends, which avoids overshoot
        // and jitter around the exact point.
        if (distance > 0.1f)
        {
            // Frame-rate independent step. On the longer axis the mover covers the full speed per
            // second; the other axis moves at its weighted fraction.
            float tempMovingSpeed = _movingSpeed * Time.deltaTime;
            
            float currentX = _moverTransform.position.x;
            float currentY = _moverTransform.position.y;
            
            float distanceX = Mathf.Abs(_destination.x - currentX);
            float distanceY = Mathf.Abs(_destination.y - currentY);
            
            float positionX = tempMovingSpeed * _weightX;
            float positionY = tempMovingSpeed * _weightY;
            
            if (currentX != _destination.x)
            {
                // When the remaining distance is no longer than this frame's step, the axis snaps
                // to the target instead of overshooting.
                if (distanceX <= positionX)
                {
                    currentX = _destination.x;
                }
                else
                {
                    if (currentX > _destination.x)
                    {
                        currentX -= positionX;
                    }
                    else
                    {
                        currentX += positionX;
                    }
                }
            }
            
            if (currentY != _destination.y)
            {
                if (distanceY <= positionY)
                {
                    currentY = _destination.y;
                }
                else
                {
                    if (currentY > _destination.y)
                    {
                        currentY -= positionY;
                    }
                    else
                    {
                        currentY += positionY;
                    }
                }
            }
            
            // The land position advances by the same x step, and its y changes by the x step times
            // the land slope. Land y goes down while the mover is above the target y, and up
            // otherwise.
            if (_isPlayingObject && currentX != _destination.x)
            {
                if (distanceX <= positionX)
                {
                    _currentLandPosition.x = _destinationLandPosition.x;
                    _currentLandPosition.y = _destinationLandPosition.y;
                }
                else
                {
                    if (currentX > _destination.x)
                    {
                        _currentLandPosition.x -= positionX;
                    }
                    else
                    {
                        _currentLandPosition.x += positionX;
                    }
                    
                    if (currentY > _destination.y)
                    {
                        _currentLandPosition.y -= (positionX * _landWeightY);
                    }
                    else
                    {
                        _currentLandPosition.y += (positionX * _landWeightY);
                        
                    }
                }
            }
            
            // The z coordinate is written as 0 on every step.
            _moverTransform.position = new Vector3(currentX, currentY);
            
            UpdateDepth();
            UpdateScale();
        }
        else
        {
            // Snapping to the exact target before EndMove means callbacks see the final position.
            _moverTransform.position = new Vector3(_destination.x, _destination.y);
            
            if (_isPlayingObject)
            {
                _currentLandPosition.x = _destinationLandPosition.x;
                _currentLandPosition.y = _destinationLandPosition.y;
            }
            
            EndMove();
        }
    }
    
    private void EndMove()
    {
        // Cleared before the callbacks run, so a callback that starts a new move is not undone.
        _isMoving = false;
        
        if (null != _moverController)
        {
            // The controller is notified before the behaviour listener.
            _moverController.CompleteMove(_moverController);
        }
        
        if (_behaviorListener != null)
        {
            _behaviorListener.CompleteMove(_moverController);
        }
    }
    
    public bool isMoving
    {
        get {
            return _isMoving;
        }
    }
    public bool isPaused
    {
        get {
            return _isPaused;
        }
    }
    public bool isReserved
    {
        get {
            return _isReserved;
        }
    }

    public int movingSpeed
    {
        get {
            return _movingSpeed;
        }
        set {
            _movingSpeed = value;
            
            if (_movingSpeed < MIN_MOVE_SPEED)
            {
                _movingSpeed = MIN_MOVE_SPEED;
            }
            
            // Changing the speed mid-move can switch between walk and run, but only for Default
            // moves that are active, not paused, and owned by a controller that can act.
            if ((null != _moverController)
                && (!_moverController.cannotAction)
                && _isMoving
                && !_isPaused
                && !_isFixedMovingType)
            {
                PlayAnimation(MovingType.Default);
            }
        }
    }

    /// <summary>
    /// Takes effect on the next UpdateDepth call.
    /// </summary>
    public float positionOffsetYForDepth
    {
        set {
            _positionOffsetYForDepth = value;
        }
    }

    public Vector3 destination
    {
        get {
            return _destination;
        }
    }

    public HPBar hpBar
    {
        set {
            _hpBar = value;
        }
    }

    /// <summary>
    /// Replaces the listener directly, with no cancel sent to the previous one.
    /// </summary>
    public IBehaviorModuleListener behaviorListerner
    {
        set {
            _behaviorListener = value;
        }
    }

    public Vector3 currentLandPosition
    {
        get {
            return _currentLandPosition;
        }
    }
    
    #region IAnimationModuleListener implementation

    public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
    {
        switch (evt.eventType)
        {
        case CherryEventType.End:
            // Only End events matter. Clip 0 ending starts the arrival half; clip 1 ending
            // completes the move.
            if(_teleportAniDataArray != null)
            {
                if(_teleportAniDataArray[0].Equals(aniData))
                {
                    EndTeleportStartingAni();
                }
                else if(_teleportAniDataArray[1].Equals(aniData))
                {
                    EndMove();
                }
            }
            break;
        }
    }

    #endregion

}
