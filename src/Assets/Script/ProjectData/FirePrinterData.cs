using UnityEngine;

public sealed class FireData
{
	// 공격 타겟
	private CharacterBehaviorController _target;
	public CharacterBehaviorController target
	{
		get { return _target; }
	}

	// 투사체 데이터.
	private ProjectileData  _projectileData;
	public ProjectileData projectileData
	{
		get { return _projectileData; }
		set { _projectileData = value; }
	}

	// 날리는 주체 정보.
	private InvokerData _sendingData;
	public InvokerData sendingData
	{
		get { return _sendingData; }
		set { _sendingData = value; }
	}

	// 날리는 위치.(Land Position)
	private Vector3 _startLandPosition;
	public Vector3 startLandPosition
	{
		get { return _startLandPosition; }
		set { _startLandPosition = value; }
	}

	// 출발시  X, Y 오프셋(Offset) 더하기.
	private Vector2 _startOffset;
	public Vector2 startOffset
	{
		get { return _startOffset; }
		set { _startOffset = value; }
	}

	// 목표지점.(Land Position)
	private Vector3 _destinationLandPosition;
	public Vector3 destinationLandPosition
	{
		get { return _destinationLandPosition; }
	}

	// 목표지점.
	private Vector3 _destination;
	public Vector3 destination
	{
		get { return _destination; }
	}

	// 목표지점 유형.
	private FireDestinationType _destinationType;
	public FireDestinationType destinationType
	{
		get { return _destinationType; }
	}

	// 목표지점 높이 보정 값.
	private float _heightOffset;
	public float heightOffset
	{
		get { return _heightOffset; }
	}

	// 타격시 생성할 히트 이펙트.
	private EffectExecuter _hitEffect;
	public EffectExecuter hitEffect
	{
		get { return _hitEffect; }
		set { _hitEffect = value; }
	}

	// 투사체 관통 유무.
	private bool _isPiercing;
	public bool isPiercing
	{
		get { return _isPiercing; }
		set { _isPiercing = value; }
	}

	// 투사체 관통시 다음 적중으로 넘어가는 간격 시간.
	private float _piercingIntervalTime;
	public float piercingIntervalTime
	{
		get { return _piercingIntervalTime; }
		set { _piercingIntervalTime = value; }
	}

	private bool _isBounding;
	public bool isBounding
	{
		get { return _isBounding; }
		set { _isBounding = value; }
	}

	// 이동 경로 상에 중복 히트 가능 여부(단, 관통/바운스옵션 필요)
	private bool _duplicationHit;
	public bool duplicationHit
	{
		get { return _duplicationHit; }
		set { _duplicationHit = value; }
	}


	/// <summary>
	/// Releases the self.
	/// </summary>
	public void ReleaseSelf()
	{
		_target = null;
		_projectileData = null;
		_sendingData = null;
		_hitEffect = null;
	}

	/// <summary>
	/// Sets the start position.
	/// </summary>
	/// <param name="landPosition">Land position.</param>
	/// <param name="offset">Offset.</param>
	public void SetStartPosition(Vector3 landPosition, Vector2 offset)
	{
		_startLandPosition = landPosition;
		_startOffset = offset;
	}

	/// <summary>
	/// Sets the destination.
	/// </summary>
	/// <param name="target">Target.</param>
	/// <param name="destinationType">Destination type.</param>
	public void SetDestination(CharacterBehaviorController target, FireDestinationType destinationType)
	{
		if(null == target)
		{
			return;
		}
		_target = target;
		_destinationType = destinationType;
		_destinationLandPosition = _target.selfTransform.position;
		_destination = _destinationLandPosition;
		switch(destinationType)
		{
		case FireDestinationType.None:
			_destination.y += _startOffset.y * target.selfTransform.localScale.y;
			break;

		case FireDestinationType.Center:
			_destination.y += (target.selfCollider.center.y * target.selfTransform.localScale.y);
			break;
		}
	}

	/// <summary>
	/// Sets the destination.
	/// </summary>
	/// <param name="landPosition">Land position.</param>
	/// <param name="destinationType">Destination type.</param>
	public void SetDestination(Vector3 landPosition, FireDestinationType destinationType)
	{
		this.SetDestination(landPosition, _startOffset.y, destinationType);
	}

	/// <summary>
	/// Sets the destination.
	/// </summary>
	/// <param name="landPosition">Land position.</param>
	/// <param name="destinationType">Destination type.</param>
	/// <param name="heightOffset">Height offset.</param>
	public void SetDestination(Vector3 landPosition, float heightOffset, FireDestinationType destinationType)
	{
		_destination = landPosition;
		_destinationType = destinationType;
		_destinationLandPosition = landPosition;
		_heightOffset = heightOffset;
		switch(destinationType)
		{
		case FireDestinationType.None:
		case FireDestinationType.Center:
			_destination.y += heightOffset * CommonMethod.CheckScale(landPosition.y).y;
			break;
		}
	}
}
