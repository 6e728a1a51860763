/*
 * Lazily built singleton table of effect data by id. The first use of instance loads the
 * GameData/EffectData prefab, takes the pool from its collection component, destroys the prefab
 * copy and indexes the list into a dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable] public sealed class EffectDataPool
{
	#region Member Variables
	private static EffectDataPool				_instance;

	[SerializeField] private List<EffectData>	_effectDataList;

	private Dictionary<EffectId, EffectData>	_effectDataTable;
	#endregion

	#region Properties
	static public EffectDataPool instance
	{
		get
		{
			if(null == _instance)
			{
				Create();
			}
			return _instance;
		}
	}
	#endregion

	#region Member Functions
	static public void Create()
	{
		if(null == _instance)
		{
			string resourceName = "GameData/EffectData";
			GameObject prefab = Object.Instantiate(Resources.Load(resourceName), Vector3.zero, Quaternion.identity) as GameObject;
			_instance = prefab.GetComponent<EffectDataCollection>().effectDataPool;
			Object.Destroy(prefab);

			_instance.InitData();
		}
	}

	private void InitData()
	{
		_effectDataTable = new Dictionary<EffectId, EffectData>();
		foreach(EffectData data in _effectDataList)
		{
			// A duplicate id keeps the last entry in the list.
			_effectDataTable[data.id] = data;
		}
	}

	/// <summary>
	/// 데이터가 없는 이펙트는 기본 길이의 빈 데이터를 만들어 둔다.
	/// </summary>
	public EffectData GetEffectData(EffectId id)
	{
		EffectData data = null;
		// A missing id gets an empty 1-second effect that is cached, so later calls return that
		// same object.
		if(false == _effectDataTable.TryGetValue(id, out data))
		{
			data = new EffectData(id);
			_effectDataTable.Add(id, data);
		}
		return data;
	}
	#endregion
}
