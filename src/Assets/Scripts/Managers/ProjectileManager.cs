/*
 * Keeps a fixed pool of 20 ProjectileController instances built from a prefab and hands out the
 * next idle one. On first access the singleton is found by object name or created. Awake fills the
 * pool with deactivated copies parented under it. Fire scans the slots round-robin and fires the
 * first available projectile.
 */
using UnityEngine;

public class ProjectileManager: MonoBehaviour
{
	#region Define
	static private int 					MAX_CHANNEL_COUNT	= 20;
	#endregion


	#region Member Variables
	private static ProjectileManager	_instance;

	private ProjectileController[]		_projectiles;

	/// <summary>
	/// Slot where the next Fire scan begins; it advances past every slot checked.
	/// </summary>
	private int							_currentIndex;
	#endregion

	
	#region Properties
	static public ProjectileManager instance 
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

	
	#region Unity Callback
	void Awake()
	{
		_projectiles	= new ProjectileController[MAX_CHANNEL_COUNT];
		_currentIndex	= 0;

		GameObject prefab = Resources.Load( "Prefab/Stuffs/Projectile" ) as GameObject;

		for(int i = 0; i < MAX_CHANNEL_COUNT; ++i)
		{
			GameObject prefabInstance = Instantiate(prefab, Values.HIDE_POSITION, Quaternion.identity) as GameObject;
			// Each copy is parented under the singleton's transform and then deactivated until a
			// Fire reactivates it.
			prefabInstance.transform.parent = instance.transform;

			_projectiles[i] = prefabInstance.GetComponent<ProjectileController>();

			prefabInstance.SetActiveRecursively(false);
		}

     }

    void OnDestroy()
    {
        ReleaseSelf();
    }
    #endregion

    #region Member Functions
    public void ReleaseSelf()
	{
		for(int i = 0; i < MAX_CHANNEL_COUNT; ++i)
		{
			if(null != _projectiles[i])
			{
				_projectiles[i].ReleaseSelf();
			}
			_projectiles[i] = null;
		}
        _projectiles = null;

		// Clearing _instance lets the next access find or create a manager again.
		_instance = null;
	}

	static public void CreateSingleInstance()
	{    
		if(null == _instance)
		{
            GameObject obj = GameObject.Find("ProjectileManager");
            if (null == obj)
            {
                obj = new GameObject("ProjectileManager", typeof(ProjectileManager));
            }

            _instance = obj.GetComponent<ProjectileManager>();
		}
	}

	public ProjectileController Fire(FireData fireData, IBehaviorModuleListener listener = null)
	{
		ProjectileController controller = null;
		
		lock(this)
		{
			// Checks each of the 20 slots at most once, wrapping after 19; starting at 19, it
			// checks 19, then 0, 1 and so on. The scan stops at the first available controller and
			// leaves _currentIndex just after it. Returns null when all 20 projectiles are in
			// flight.
			for(int i = 0; i < MAX_CHANNEL_COUNT; ++i)
			{
				ProjectileController controllerTemp = _projectiles[_currentIndex];
				_currentIndex++;
				if(_currentIndex >= MAX_CHANNEL_COUNT) _currentIndex = 0;

				if(true == controllerTemp.isAvailable)
				{
                    controllerTemp.Fire(fireData, listener);
					controller = controllerTemp;
					break;
				}
			}
		}
	
		return controller;
	}
    #endregion
}
