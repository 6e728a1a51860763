/*
 * Holds the serialized setup of one projectile type: animations, effect lists, speed, effective
 * range and a rotation flag. Init runs once per instance. It initialises each animation and
 * effect, turns empty arrays into null and fills in default ranges. ReleaseSelf releases the
 * animations and clears the references.
 */
using UnityEngine;

[System.Serializable()]
public sealed class ProjectileData
{
	public	ProjectileType type
	{
		get { return _type; }
	}

	public CherryAnimationData runAni
	{
		get { return _runAni; }
	}

	public CherryAnimationData[] appearAni
	{
		get { return _appearAni; }
	}

	public CherryAnimationData[] disappearAni
	{
		get { return _disappearAni; }
	}

	public CherryAnimationData[] bombReadyAni
	{
		get { return _bombReadyAni; }
	}

	public EffectExecuter[] runEffects
	{
		get { return _runEffects; }
	}

	public EffectExecuter[] hitEffects
	{
		get { return _hitEffects; }
	}

	public EffectExecuter[] criHitEffects
	{
		get { return _criHitEffects; }
	}

	public int speed
	{
		get { return _speed; }
		set { _speed = value; }
	}

	public float effectiveRangeX
	{
		get { return _effectiveRangeX; }
	}

	public float effectiveRangeY
	{
		get { return _effectiveRangeY; }
	}

	public bool isRotation
	{
		get { return _isRotation; }
	}

	/// <summary>
	/// These fields are set through Unity serialization; empty arrays and ranges of zero or less
	/// are normalised by Init.
	/// </summary>
	[SerializeField]
	private ProjectileType						_type;
	[SerializeField]
	private CherryAnimationData					_runAni;
	[SerializeField]
	private CherryAnimationData[] 		 		_appearAni;
	[SerializeField]
	private CherryAnimationData[]		 		_disappearAni;
	[SerializeField]
	private CherryAnimationData[]		 		_bombReadyAni;
	[SerializeField]
	private EffectExecuter[]				 	_runEffects;
	[SerializeField]
	private EffectExecuter[]				 	_hitEffects;
	[SerializeField]
	private EffectExecuter[]				 	_criHitEffects;
	[SerializeField]
	private int									_speed;
	[SerializeField]
	private float								_effectiveRangeX;
	[SerializeField]
	private float								_effectiveRangeY;
	[SerializeField]
	private bool								_isRotation;

	/// <summary>
	/// Unity skips private fields without SerializeField, so this starts false on each loaded copy;
	/// ReleaseSelf does not reset it, so a call to Init after ReleaseSelf returns at once.
	/// </summary>
	private bool _isInit;

	/// <summary>
	/// Releases the self.
	/// </summary>
	public void ReleaseSelf()
	{
		// Animation data is released through its own ReleaseSelf, while the effect arrays only
		// have their slots nulled.
		if(null != _runAni)
		{
			_runAni.ReleaseSelf();
			_runAni = null;
		}

		if(null != _appearAni)
		{
			for(int i=0 ; i<_appearAni.Length ; ++i)
			{
				if(null != _appearAni[i])
				{
					_appearAni[i].ReleaseSelf();
					_appearAni[i] = null;
				}
			}
			_appearAni = null;
		}

		if(null != _disappearAni)
		{
			for(int i=0 ; i<_disappearAni.Length ; ++i)
			{
				if(null != _disappearAni[i])
				{
					_disappearAni[i].ReleaseSelf();
					_disappearAni[i] = null;
				}
			}
			_disappearAni = null;
		}

		if(null != _bombReadyAni)
		{
			for(int i=0 ; i<_bombReadyAni.Length ; ++i)
			{
				if(null != _bombReadyAni[i])
				{
					_bombReadyAni[i].ReleaseSelf();
					_bombReadyAni[i] = null;
				}
			}
			_bombReadyAni = null;
		}

		if(null != _runEffects)
		{
			for(int i=0 ; i<_runEffects.Length ; ++i)
			{
				_runEffects[i] = null;
			}
			_runEffects = null;
		}

		if(null != _hitEffects)
		{
			for(int i=0 ; i< _hitEffects.Length ; ++i)
			{
				_hitEffects[i] = null;
			}
			_hitEffects = null;
		}

		if(null != _criHitEffects)
		{
			for(int i=0 ; i< _criHitEffects.Length ; ++i)
			{
				_criHitEffects[i] = null;
			}
			_criHitEffects = null;
		}
	}

	/// <summary>
	/// Init this instance.
	/// </summary>
	public void Init()
	{
		// A second call returns here, so animations and effects are initialised only once per
		// instance.
		if(true == _isInit){ return; }
		_isInit = true;

		if(null != _runAni)
		{
			_runAni.Init();
		}
		
		// An empty array is replaced with null, so after Init each of these arrays is either null
		// or has at least one element.
		if(null != _appearAni)
		{
			if(0 < _appearAni.Length)
			{
				for(int i = 0 ; i < _appearAni.Length ; ++i)
				{
					// Null slots are skipped, so a gap in an animation list is allowed.
					if(null != _appearAni[i])
					{
						_appearAni[i].Init();
					}
				}
			}
			else
			{
				_appearAni = null;
			}
		}

		if(null != _disappearAni)
		{
			if(0 < _disappearAni.Length)
			{
				for(int i = 0 ; i < _disappearAni.Length ; ++i)
				{
					if(null != _disappearAni[i])
					{
						_disappearAni[i].Init();
					}
				}
			}
			else
			{
				_disappearAni = null;
			}
		}

		if(null != _bombReadyAni)
		{
			if(0 < _bombReadyAni.Length)
			{
				for(int i = 0 ; i < _bombReadyAni.Length ; ++i)
				{
					if(null != _bombReadyAni[i])
					{
						_bombReadyAni[i].Init();
					}
				}
			}
			else
			{
				_bombReadyAni = null;
			}
		}

		// The same empty-to-null rule applies to the three effect arrays.
		if(null != _runEffects)
		{
			if(0 < _runEffects.Length)
			{
				foreach(EffectExecuter effectExecuter in _runEffects)
				{
					effectExecuter.Init();
				}
			}
			else
			{
				_runEffects = null;
			}
		}

		if(null != _hitEffects)
		{
			if(0 < _hitEffects.Length)
			{
				foreach(EffectExecuter effectExecuter in _hitEffects)
				{
					effectExecuter.Init();
				}
			}
			else
			{
				_hitEffects = null;
			}
		}

		if(null != _criHitEffects)
		{
			if(0 < _criHitEffects.Length)
			{
				foreach(EffectExecuter effectExecuter in _criHitEffects)
				{
					effectExecuter.Init();
				}
			}
			else
			{
				_criHitEffects = null;
			}
		}

		// A range of zero or less counts as unset and defaults to 10 for X and 5 for Y; a
		// serialized 3 is kept.
		if(0f >= _effectiveRangeX) {
			_effectiveRangeX = 10f;
		}

		if(0f >= _effectiveRangeY) {
			_effectiveRangeY = 5f;
		}
	}
}
