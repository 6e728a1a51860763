/*
 * Lazily created single pool that caches CharacterModuleData by character type. GetModuleData
 * searches the cache first, redirecting some generic types to a specific one. On a miss, it loads
 * the type's prefab from Resources and instantiates it, which runs the initializer's Init; it then
 * keeps the data and destroys the object. ReleaseSelf releases every cached entry and clears the
 * instance, so the next access to instance builds a new, empty pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterModuleDataPool
{
	private	static	CharacterModuleDataPool		_instance;

	private List<CharacterModuleData>			_moduleDataList;

	private CharacterModuleDataPool()
	{
		_moduleDataList = new List<CharacterModuleData>();
	}

	public static CharacterModuleDataPool instance
	{
		get
		{
			if( _instance == null )
			{
				CreateSingleInstance();
			}

			return _instance;
		}
	}

	public	static	void	CreateSingleInstance()
	{
		if( _instance == null)
		{
			_instance = new CharacterModuleDataPool();
		}
	}

	public void ReleaseSelf()
	{
		if( _moduleDataList != null )
		{
			foreach( CharacterModuleData data in _moduleDataList )
			{
				data.ReleaseSelf();
			}

			_moduleDataList.Clear();
			_moduleDataList = null;
		}

		_instance = null;
	}

	/// <summary>
	/// The entry is removed before it is released, so a later request for this type reloads the
	/// prefab.
	/// </summary>
	public	void	ReleaseData( CharacterType characterType )
	{
		CharacterModuleData data = SearchData( characterType );

		if( data != null )
		{
			_moduleDataList.Remove( data );
			data.ReleaseSelf();
		}
	}

	public	void	ReleaseData( CharacterModuleData moduleData )
	{
		if( moduleData != null )
		{
			_moduleDataList.Remove( moduleData );
			moduleData.ReleaseSelf();
		}
	}

	/// <summary>
	/// On a miss, the unredirected characterType goes to CreateModuleData, so the prefab path comes
	/// from the requested type and not from the redirected one.
	/// </summary>
	public CharacterModuleData GetModuleData(	CharacterType characterType )
	{
		CharacterModuleData resData = SearchData( characterType );
		if( resData == null )
		{
			resData = CreateModuleData( characterType );

		}

		return	resData;
	}

	private CharacterModuleData		CreateModuleData( CharacterType characterType )
	{
		CharacterModuleData		resData = null;
		GameObject instanceObj = null;

		string prefabPath =	EnumUtil.GetStringValue( characterType );
		// Instantiating an active prefab runs Awake on its CharacterModuleDataInitializer, which
		// calls Init on the module data before it is read below.
		instanceObj = ( GameObject )GameObject.Instantiate( Resources.Load( prefabPath ), Vector3.zero, Quaternion.identity );

		if( null == instanceObj )
		{
			return null;
		}

		resData = instanceObj.GetComponent<CharacterModuleDataInitializer>().moduleData;

		// The data outlives the object: the pool keeps its own reference, while Destroy and the
		// initializer's OnDestroy drop only the component's reference.
		_moduleDataList.Add( resData );

		GameObject.Destroy( instanceObj );

		return resData;
	}

	private CharacterModuleData SearchData( CharacterType characterType )
	{
		// None never matches a cached entry.
		if( CharacterType.None == characterType )
		{
			return null;
		}

		// Generic and boss types share the data of a named character. For example, both
		// Assassin_N_F and Assassin_Boss find the Assassin_Emily_F entry; unlisted types are
		// searched as given.
		switch( characterType )
		{
			case CharacterType.Swordman_N_M:
				characterType = CharacterType.Swordman_Aaron_M;
				break;

			case CharacterType.Knight_N_M:
				characterType = CharacterType.Knight_Harry_M;
				break;

			case CharacterType.Archer_N_F:
				characterType = CharacterType.Archer_Olga_F;
				break;

			case CharacterType.Mage_N_F:
				characterType = CharacterType.Mage_Landora_F;
				break;

			case CharacterType.Wizard_N_F:
				characterType = CharacterType.Wizard_Lisianthus_F;
				break;

			case CharacterType.Berserker_N_M:
				characterType = CharacterType.Berserker_Kelvin_M;
				break;

			case CharacterType.Assassin_N_F:
				characterType = CharacterType.Assassin_Emily_F;
				break;

			case CharacterType.Ariana_Boss:
				characterType = CharacterType.Berserker_Ariana_F;
				break;

			case CharacterType.Assassin_Boss:
				characterType = CharacterType.Assassin_Emily_F;
				break;

			default :
				break;
		}

		CharacterModuleData		resData = null;

		// A linear scan in which the first match wins.
		foreach( CharacterModuleData searchData in _moduleDataList )
		{
			if( searchData.charaterType == characterType )
			{
				resData = searchData;
				break;
			}
		}

		return	resData;
	}
}
