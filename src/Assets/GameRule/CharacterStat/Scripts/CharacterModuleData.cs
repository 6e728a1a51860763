/*
 * Serializable per-character data, filled in the Unity inspector, holding the animation, effect,
 * movement and projectile lists that one character type uses. Init runs once after
 * deserialization. It walks every list, calls Init on each entry, turns empty arrays into null and
 * fills in defaults, so readers need only a null check and not a length check. ReleaseSelf walks
 * the same lists in the same order, releases the entries and drops every reference. The nested
 * appear, remain and attack records follow the same Init/ReleaseSelf pattern for their own effect
 * lists, and ProjectileSet looks up its shared projectile data from a pool during Init.
 */
using UnityEngine;

[System.Serializable]
public sealed class CharacterModuleData
{
	/// <summary>
	/// Character type this data belongs to; CharacterModuleDataPool compares lookups against it
	/// through the charaterType property.
	/// </summary>
	[SerializeField]
	private CharacterType					_characterType;
	
	// Default Animations
	[SerializeField]
	private CherryAnimationData[] 			_defaultAnimations = null;	// 기본적 움직임시 필요한 애니메이션 (길찾기등)	
	// Default Effects
	[SerializeField]
	private EffectExecuter[]				_dyingEffects = null;										// 사망할때

	// Appear Animations --------------------------------
	[SerializeField]
	private AppearAnimationData[]			_appearAnimations = null;

	[SerializeField]
	private RemainAnimationData[]			_remainAnimations = null;

	// Attack Animations -------------------------------
	[SerializeField]
	private AttackAnimationData[]			_attackAnimations = null;

	// Move Animations ---------------------------------
	[SerializeField]
	private CherryAnimationData[]			_moveAnimations = null;

	[SerializeField]
	private CherryAnimationData[]			_teleportAnimations = null;

	/// <summary>
	/// A value of None is replaced by Walk in Init, so after Init this is never None.
	/// </summary>
	[SerializeField]
	private MovingType						_defaultMoveType = MovingType.None;					// 이동방식

	// Hit Animations ----------------------------------
	[SerializeField]
	private CherryAnimationData[]			_hitAnimations = null;

	// Skill Animations ----------------------------------
	[SerializeField]
	private SkillAnimationData[]			_skillAnimations = null;

	// Projectile Data------------------------
	[SerializeField]
	private ProjectileSet[]					_projectiles = null;

	public CharacterType charaterType	{	get { return _characterType; }}
	public CherryAnimationData[] defaultAnimations	{ get{ return _defaultAnimations; } }
	public EffectExecuter[] dyingEffects			{ get{ return _dyingEffects; } }
	public AppearAnimationData[] appearAnimations	{ get{ return _appearAnimations; } }
	public RemainAnimationData[] remainAnimations			{ get{ return _remainAnimations; } }
	public AttackAnimationData[] attackAnimations			{ get{ return _attackAnimations; } }
	public CherryAnimationData[] moveAnimations				{ get{ return _moveAnimations; } }
	public CherryAnimationData[] teleportAnimations			{ get{ return _teleportAnimations; } }
	public MovingType	 			defaultMoveType			{ get{ return _defaultMoveType; } }
	public CherryAnimationData[] 	hitAnimations			{ get{ return _hitAnimations; } }
	public SkillAnimationData[]		skillAnimations			{ get{ return _skillAnimations; } }
	public ProjectileSet[] projectiles								{ get{ return _projectiles; } }

	public CharacterModuleData()
	{		
	}

	/// <summary>
	/// Releases each entry, then sets every array slot and array to null, so every list property
	/// returns null afterwards. Default, dying, move, teleport, hit and skill entries are released
	/// without a per-slot null check. Appear, remain and attack slots are checked because Init may
	/// already have set some of them to null.
	/// </summary>
	public void		ReleaseSelf()
	{
		// Animations
		if( _defaultAnimations != null )
		{
			for( int i = 0; i < _defaultAnimations.Length; ++i )
			{
				_defaultAnimations[ i ].ReleaseSelf();

				_defaultAnimations[ i ] = null;
			}

			_defaultAnimations = null;
		}

		// Effects
		if( _dyingEffects != null )
		{
			for( int i = 0; i < _dyingEffects.Length; ++i )
			{
				_dyingEffects[ i ].ReleaseSelf();

				_dyingEffects[ i ] = null;
			}

			_dyingEffects = null;
		}

		// Appear
		if( _appearAnimations != null )
		{
			for( int i = 0; i < _appearAnimations.Length; ++i )
			{
				// Init sets an appear slot to null when it has no animation, so a null slot is
				// expected here.
				if( _appearAnimations[ i ] != null )
				{
					_appearAnimations[ i ].ReleaseSelf();
				}

				_appearAnimations[ i ] = null;
			}

			_appearAnimations = null;
		}

		//Remain
		if( _remainAnimations != null )
		{
			for( int i = 0; i < _remainAnimations.Length; ++i )
			{
				if( _remainAnimations[i] != null )
				{
					_remainAnimations[i].ReleaseSelf();
				}

				_remainAnimations[i] = null;
			}

			_remainAnimations = null;
		}

		// Attacks
		if( _attackAnimations != null )
		{
			for( int i = 0; i < _attackAnimations.Length; ++i )
			{
				if( _attackAnimations[ i ] != null )
				{
					_attackAnimations[ i ].ReleaseSelf();
				}

				_attackAnimations[ i ] = null;
			}

			_attackAnimations = null;
		}

		// Move
		if( _moveAnimations != null )
		{
			for( int i = 0; i < _moveAnimations.Length; ++i )
			{
				_moveAnimations[ i ].ReleaseSelf();

				_moveAnimations[ i ] = null;
			}

			_moveAnimations = null;
		}

		if( _teleportAnimations != null )
		{
			for( int i = 0; i < _teleportAnimations.Length; ++i )
			{
				_teleportAnimations[ i ].ReleaseSelf();

				_teleportAnimations[ i ] = null;
			}

			_teleportAnimations = null;
		}

		// Hits
		if( _hitAnimations != null )
		{
			for( int i = 0; i < _hitAnimations.Length; ++i )
			{
				_hitAnimations[ i ].ReleaseSelf();

				_hitAnimations[ i ] = null;
			}

			_hitAnimations = null;
		}

		// Skills
		if( _skillAnimations != null )
		{
			for( int i = 0; i < _skillAnimations.Length; ++i )
			{
				_skillAnimations[ i ].ReleaseSelf();

				_skillAnimations[ i ] = null;
			}

			_skillAnimations = null;
		}

		// Projectiles
		if( _projectiles != null )
		{
			// Projectile sets have no ReleaseSelf; their data comes from ProjectileDataPool, so
			// only the references are dropped.
			for( int i = 0; i < _projectiles.Length; ++i )
			{
				_projectiles[i] = null;
			}
		}

		_projectiles = null;
	}

	/// <summary>
	/// Must run before the list properties are read. For example, an inspector array left at length
	/// 0 (such as _hitAnimations) becomes null, and a non-empty one has Init called on every entry
	/// in order.
	/// </summary>
	public void Init()
	{
		// Animation
		if( _defaultAnimations != null )
		{
			// Collapsing an empty array to null lets callers test for null only.
			if( 0 < _defaultAnimations.Length )
			{
				foreach( CherryAnimationData data in _defaultAnimations )
				{
					data.Init();
				}
			}
			else
			{
				_defaultAnimations = null;
			}
		}

		// Default Effects
		if( _dyingEffects != null )
		{
			if( 0 < _dyingEffects.Length )
			{
				foreach( EffectExecuter data in _dyingEffects )
				{
					data.Init();
				}
			}
			else
			{
				_dyingEffects = null;
			}
		}

		// Appear Anis
		if( _appearAnimations != null )
		{
			if( 0 < _appearAnimations.Length )
			{
				for( int i = 0; i < _appearAnimations.Length; ++i )
				{
					// An appear entry without animation data is released and its slot is set to
					// null. The array keeps its length, so it can have holes: for three entries
					// where the second has no animation, the result is [a, null, c]. Anyone
					// iterating appearAnimations, remainAnimations or attackAnimations must skip
					// null slots.
					if( _appearAnimations[ i ].animationData == null )
					{
						_appearAnimations[ i ].ReleaseSelf();
						_appearAnimations[ i ] = null;
					}
					else
					{
						_appearAnimations[ i ].Init();
					}
				}
			}
			else
			{
				_appearAnimations = null;
			}
		}

		// Remain Anis
		if( _remainAnimations != null )
		{
			if( 0 < _remainAnimations.Length )
			{
				for( int i = 0; i < _remainAnimations.Length; ++i )
				{
					if( _remainAnimations[ i ].animationData == null )
					{
						_remainAnimations[ i ].ReleaseSelf();
						_remainAnimations[ i ] = null;
					}
					else
					{
						_remainAnimations[ i ].Init();
					}
				}
			}
			else
			{
				_remainAnimations = null;
			}
		}


		// Attacks
		if( _attackAnimations != null )
		{
			if( 0 < _attackAnimations.Length )
			{
				for( int i = 0; i < _attackAnimations.Length; ++i )
				{
					if( _attackAnimations[ i ].animationData == null )
					{
						_attackAnimations[ i ].ReleaseSelf();
						_attackAnimations[ i ] = null;
					}
					else
					{
						_attackAnimations[ i ].Init();
					}
				}
			}
			else
			{
				_attackAnimations = null;
			}
		}

		// Move
		if( _moveAnimations != null )
		{
			if( 0 < _moveAnimations.Length )
			{
				foreach( CherryAnimationData data in _moveAnimations )
				{
					data.Init();
				}
			}
			else
			{
				_moveAnimations = null;
			}
		}

		if( _teleportAnimations != null )
		{
			if( 0 < _teleportAnimations.Length )
			{
				foreach( CherryAnimationData data in _teleportAnimations )
				{
					data.Init();
				}
			}
			else
			{
				_teleportAnimations = null;
			}
		}

		// The default move type falls back to walking when none was chosen in the inspector.
		if( MovingType.None == _defaultMoveType )
		{
			_defaultMoveType = MovingType.Walk;
		}

		// Hits
		if( _hitAnimations != null )
		{
			if( 0 < _hitAnimations.Length )
			{
				foreach( CherryAnimationData data in _hitAnimations )
				{
					data.Init();
				}
			}
			else
			{
				_hitAnimations = null;
			}
		}

		// Skill
		if( _skillAnimations != null )
		{
			if( 0 < _skillAnimations.Length )
			{
				foreach( SkillAnimationData data in _skillAnimations )
				{
					data.Init();
				}
			}
			else
			{
				_skillAnimations = null;
			}
		}

		// Projectile
		if( _projectiles != null )
		{
			if( 0 < _projectiles.Length )
			{
				// Each projectile set resolves its data here, so ProjectileDataPool must be usable
				// when Init runs.
				foreach( ProjectileSet data in _projectiles )
				{
					data.Init();
				}
			}
			else
			{
				_projectiles = null;
			}
		}
	}
}

/// <summary>
/// One appear animation together with the effects shown alongside it.
/// </summary>
[System.Serializable]
public sealed class AppearAnimationData
{
	[SerializeField]
	private CherryAnimationData			_animationData = null;

	[SerializeField]
	private EffectExecuter[]			_appearEffects = null;

	public CherryAnimationData	animationData	{ get{ return _animationData; } }
	public EffectExecuter[]		appearEffects	{ get{ return _appearEffects; } }

	public AppearAnimationData()
	{
	}

	/// <summary>
	/// Releases the animation, but the effects are only dropped; their ReleaseSelf is not called.
	/// </summary>
	public void ReleaseSelf()
	{
		if( _animationData != null )
		{
			_animationData.ReleaseSelf();
		}

		if( _appearEffects != null )
		{
			for( int i = 0; i < _appearEffects.Length; ++i )
			{
				_appearEffects[ i ] = null;
			}
		}
		_appearEffects = null;
	}

	/// <summary>
	/// With no animation data this does nothing, and the effects are neither initialized nor
	/// collapsed to null.
	/// </summary>
	public void Init()
	{
		if( _animationData != null )
		{
			_animationData.Init();

			if( _appearEffects != null )
			{
				if( 0 < _appearEffects.Length )
				{
					foreach( EffectExecuter data in _appearEffects )
					{
						data.Init();
					}
				}
				else
				{
					_appearEffects = null;
				}
			}
		}
	}
}

/// <summary>
/// Same shape as AppearAnimationData: one animation plus effects kept for its duration (field name
/// _reaminEffects as written).
/// </summary>
[System.Serializable]
public sealed class RemainAnimationData
{
	[SerializeField]
	private CherryAnimationData			_animationData = null;

	[SerializeField]
	private EffectExecuter[]			_reaminEffects = null;

	public CherryAnimationData	animationData	{ get{ return _animationData; } }
	public EffectExecuter[]		reaminEffects	{ get{ return _reaminEffects; } }

	public RemainAnimationData()
	{
	}

	public void ReleaseSelf()
	{
		if( _animationData != null )
		{
			_animationData.ReleaseSelf();
		}

		if( _reaminEffects != null )
		{
			for( int i = 0; i < _reaminEffects.Length; ++i )
			{
				_reaminEffects[ i ] = null;
			}
		}
		_reaminEffects = null;
	}

	public void Init()
	{
		if( _animationData != null )
		{
			_animationData.Init();

			if( _reaminEffects != null )
			{
				if( 0 < _reaminEffects.Length )
				{
					foreach( EffectExecuter data in _reaminEffects )
					{
						data.Init();
					}
				}
				else
				{
					_reaminEffects = null;
				}
			}
		}
	}
}

/// <summary>
/// One attack animation with its hit and run effects, hit count, splash flag and target mode.
/// </summary>
[System.Serializable]
public sealed class AttackAnimationData
{
	[SerializeField]
	private CherryAnimationData			_animationData = null;		// 공격 ani

	[SerializeField]
	private EffectExecuter[]			_hitEffects = null;			// 타격시의 이펙트

	[SerializeField]
	private EffectExecuter[]			_runEffects = null;			// 달려가는것 도중에 표시되는 Effects

	/// <summary>
	/// Values of 0 or less are raised to 1 by Init.
	/// </summary>
	[SerializeField]
	private int							_attackCount = 0;			// 공격횟수

	[SerializeField]
    private bool                        _isSplash = false;          // 광역 체크

    [SerializeField]
    private bool                        _isRandomTarget = false;    //타겟팅방법

	/// <summary>
	/// Not serialized: Init computes it from _attackCount, and it stays 0 until Init runs with
	/// animation data present.
	/// </summary>
	private float						_attackReciprocalCount = 0;	// 공격횟수의 역수값

	public CherryAnimationData	animationData	{ get{ return _animationData; } }
	public EffectExecuter[]		hitEffects		{ get{ return _hitEffects; } }
	public EffectExecuter[]		runEffects		{ get{ return _runEffects; } }
	public int					attackCount		{ get{ return _attackCount; } }
	public float				attackReciprocalCount	{ get{ return _attackReciprocalCount; } }
    /// <summary>
    /// isSplash is the only setting here with a setter, so code can change it at runtime.
    /// </summary>
    public bool                 isSplash        { get{ return _isSplash; }      set{_isSplash = value;}   }
    public bool                 isRandomTarget  { get { return _isRandomTarget; } }

	public AttackAnimationData()
	{
	}

	public void ReleaseSelf()
	{
		if( _animationData != null )
		{
			_animationData.ReleaseSelf();
		}

		if( _hitEffects != null )
		{
			for( int i = 0; i < _hitEffects.Length; ++i )
			{
				_hitEffects[ i ] = null;
			}
		}
		_hitEffects = null;

		if( _runEffects != null )
		{
			for( int i = 0; i < _runEffects.Length; ++i )
			{
				_runEffects[ i ] = null;
			}
		}
		_runEffects = null;
	}

	/// <summary>
	/// Everything, including the attack-count fix-up, happens only when animation data is present.
	/// Otherwise _attackCount keeps its raw value and the reciprocal stays 0.
	/// </summary>
	public void Init()
	{
		if( _animationData != null )
		{
			_animationData.Init();

			if( _hitEffects != null )
			{
				if( 0 < _hitEffects.Length )
				{
					foreach( EffectExecuter data in _hitEffects )
					{
						data.Init();
					}
				}
				else
				{
					_hitEffects = null;
				}
			}

			if( _runEffects != null )
			{
				if( 0 < _runEffects.Length )
				{
					foreach( EffectExecuter data in _runEffects )
					{
						data.Init();
					}
				}
				else
				{
					_runEffects = null;
				}
			}

			// The guard keeps the division below away from zero. For example, a count of 0 or -2
			// becomes 1 and gives a reciprocal of 1.0, while a count of 4 gives 0.25.
			if( 0 >= _attackCount )
			{
				_attackCount = 1;
			}

			_attackReciprocalCount = 1.0f / _attackCount;
		}
	}
}

/// <summary>
/// Animations and per-animation effect offsets for one active skill, keyed by ActiveSkillId.
/// </summary>
[System.Serializable]
public sealed	class SkillAnimationData
{
	[SerializeField]
	private ActiveSkillId				_skillId;

	[SerializeField]
	private CherryAnimationData[]		_aniDataArray = null;

	[SerializeField]
	private SkillEffectOffset[]			_effectOffsets = null;

	public ActiveSkillId				skillId				{ get{ return _skillId; } }
	public CherryAnimationData[]		aniDataArray		{ get{ return _aniDataArray; } }
	public SkillEffectOffset[]			effectOffsets		{ get{ return _effectOffsets; } }

	public	void ReleaseSelf()
	{
		// Animations
		if( _aniDataArray != null )
		{
			for( int i = 0; i < _aniDataArray.Length; ++i )
			{
				_aniDataArray[ i ].ReleaseSelf();

				_aniDataArray[ i ] = null;
			}

			_aniDataArray = null;
		}

		// Offsets are plain value holders with no release step, so they are only dropped.
		if( _effectOffsets != null )
		{
			for( int i = 0; i < _effectOffsets.Length; ++i )
			{
				_effectOffsets[ i ] = null;
			}

			_effectOffsets = null;
		}
	}

	/// <summary>
	/// _effectOffsets is left untouched, so an empty offsets array stays empty and does not become
	/// null.
	/// </summary>
	public void Init()
	{
		if( _aniDataArray != null )
		{
			if( 0 < _aniDataArray.Length )
			{
				foreach( CherryAnimationData data in _aniDataArray )
				{
					data.Init();
				}
			}
			else
			{
				_aniDataArray = null;
			}
		}
	}
}

/// <summary>
/// Read-only integer x/y pair set in the inspector.
/// </summary>
[System.Serializable]
public sealed class SkillEffectOffset
{
	[SerializeField]
	private int						_x;

	[SerializeField]
	private int						_y;

	public int x												{ get{ return _x;  }}
	public int y												{ get{ return _y;  }}
}

/// <summary>
/// One projectile type, with separate offsets for normal and critical shots.
/// </summary>
[System.Serializable]
public	sealed	class	ProjectileSet
{
	[SerializeField]
	private ProjectileType					_type;

	[SerializeField]
	private Vector2							_projectileOffset;

	[SerializeField]
	private Vector2							_projectileCriOffset;

	/// <summary>
	/// Not serialized; null until Init looks it up by _type.
	/// </summary>
	private	ProjectileData					_data;

	public	Vector2		projectileOffset								{ get{ return _projectileOffset; } }
	public	Vector2		projectileCriOffset								{ get{ return _projectileCriOffset; } }
	public	ProjectileData		data										{ get{ return _data; } }

	public	void	Init()
	{
		_data = ProjectileDataPool.instance.GetProjectileData( _type );
	}
}
