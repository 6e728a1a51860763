/*
 * Holds the ProjectileData presets for each projectile type as a lazily created singleton. The
 * first access to instance loads the GameData/ProjectileData prefab from Resources. It
 * instantiates the prefab to read the pool serialized on its ProjectileCollection component,
 * destroys the copy, and initializes the arrow and both magic-ball presets. GetProjectileData maps
 * a ProjectileType to its preset and calls Init on the other presets on every request.
 */
using UnityEngine;
using System;

/// <summary>
/// Serializable, so the preset fields are filled from the ProjectileCollection prefab's serialized
/// data rather than in code.
/// </summary>
[System.Serializable] public sealed class ProjectileDataPool
{
    #region Member Variables
    private static ProjectileDataPool		_instance;

	private	bool							_init;

    [SerializeField] private ProjectileData	_arrow;
    [SerializeField] private ProjectileData	_magicBallRed;
    [SerializeField] private ProjectileData	_magicBallWhite;
    [SerializeField] private ProjectileData	_bomb;
    [SerializeField] private ProjectileData	_stunBomb;
    [SerializeField] private ProjectileData	_straightBomb;
    [SerializeField] private ProjectileData	_posisonBall;
    [SerializeField] private ProjectileData	_oculusDefaultBall;
    [SerializeField] private ProjectileData	_oculusBigBall;
    [SerializeField] private ProjectileData	_inannaSummon;
    #endregion
    
    #region Properties
    /// <summary>
    /// Creates the pool on first read through CreateSingleInstance.
    /// </summary>
    static public ProjectileDataPool instance
    { 
		get 
		{
			if(null == _instance)
			{
				CreateSingleInstance();
			}
			return _instance;
		} 
	}
	#endregion


    #region Member Functions
    static public void CreateSingleInstance()
	{    
		if(null == _instance)
		{
            String resourceName = "GameData/ProjectileData";
            // The pool read here is a plain serialized class held by reference in _instance, so it
            // outlives the instantiated GameObject destroyed just after.
            GameObject prefab = UnityEngine.Object.Instantiate(Resources.Load(resourceName), Vector3.zero, Quaternion.identity) as GameObject;
            _instance = prefab.GetComponent<ProjectileCollection>().projectilePool;
            UnityEngine.Object.Destroy(prefab);

            _instance.InitData();
		}
	}

	/// <summary>
	/// Only the arrow and the two magic balls are initialized here; the other presets get Init in
	/// GetProjectileData.
	/// </summary>
	private void InitData()
	{
        _arrow.Init();
        _magicBallRed.Init();
        _magicBallWhite.Init();
	}

    /// <summary>
    /// Releases each preset that is set and nulls its field; _instance stays assigned.
    /// </summary>
    public void ReleaseSelf()
	{
        if (null != _arrow) { _arrow.ReleaseSelf(); _arrow = null; }
        if (null != _magicBallRed) { _magicBallRed.ReleaseSelf(); _magicBallRed = null; }
        if (null != _magicBallWhite) { _magicBallWhite.ReleaseSelf(); _magicBallWhite = null; }
        if (null != _magicBallWhite) { _magicBallWhite.ReleaseSelf(); _magicBallWhite = null; }
        if (null != _bomb) { _bomb.ReleaseSelf(); _bomb = null; }
        if (null != _stunBomb) { _stunBomb.ReleaseSelf(); _stunBomb = null; }
        if (null != _straightBomb) { _straightBomb.ReleaseSelf(); _straightBomb = null; }
        if (null != _posisonBall) { _posisonBall.ReleaseSelf(); _posisonBall = null; }
        if (null != _oculusDefaultBall) { _oculusDefaultBall.ReleaseSelf(); _oculusDefaultBall = null; }
        if (null != _oculusBigBall) { _oculusBigBall.ReleaseSelf(); _oculusBigBall = null; }
        if (null != _inannaSummon) { _inannaSummon.ReleaseSelf(); _inannaSummon = null; }
    }


    /// <summary>
    /// Returns null for a type without a case. Bomb, poison ball, Oculus and Inanna presets have
    /// Init called each time they are requested, before being returned.
    /// </summary>
    public ProjectileData GetProjectileData(ProjectileType type)
    {
        ProjectileData data = null;
        switch (type)
        {
            case ProjectileType.Arrow: data = _arrow; break;
            case ProjectileType.MagicBallRed: data = _magicBallRed; break;
            case ProjectileType.MagicBallWhite: data = _magicBallWhite; break;
            case ProjectileType.Bomb: _bomb.Init(); data = _bomb; break;
            case ProjectileType.StunBomb: _stunBomb.Init(); data = _stunBomb; break;
            case ProjectileType.StraightBomb: _straightBomb.Init(); data = _straightBomb; break;

            case ProjectileType.PoisonBall: _posisonBall.Init(); data = _posisonBall; break;

            case ProjectileType.OculusDefaultBall: _oculusDefaultBall.Init(); data = _oculusDefaultBall; break;
            case ProjectileType.OculusBigBall: _oculusBigBall.Init(); data = _oculusBigBall; break;

            case ProjectileType.InannaSummon: _inannaSummon.Init(); data = _inannaSummon; break;
        }

        return data;
    }

	#endregion
}
