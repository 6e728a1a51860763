/*
 * Copies the inspector-set drop ratios for each item pool into static fields on Values when the
 * object wakes. It then runs Init on every configured item. Code that reads those Values ratios or
 * uses the items must run after this Awake. The item and cash lists are also exposed read-only
 * through properties.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameDataCollection : MonoBehaviour
{
	public int	_gold;
	
	#region UnityEditor variables
	[SerializeField]	int			_NRPool_normalRatio;
	[SerializeField]	int			_NRPool_rareRatio;
	[SerializeField]	int			_NRUPool_normalRatio;
	[SerializeField]	int			_NRUPool_rareRatio;
	[SerializeField]	int			_NRUPool_uniqueRatio;
	[SerializeField]	int			_RULPool_rareRatio;
	[SerializeField]	int			_RULPool_uniqueRatio;
	[SerializeField]	int			_RULPool_legendRatio;
	[SerializeField]	List<ItemData>			_Items;
	[SerializeField]	List<CashItemData>		_sefirahCash;
	
	#endregion

	#region instance variable
	public List<ItemData>			itemDataList
	{
		get{return _Items;}
	}
	
	public List<CashItemData>		_sefirahCashDataList
	{
		get{return _sefirahCash;}
	}

	#endregion



	
	
	/// <summary>
	/// The ratios are only copied here, so later edits to the serialized fields do not reach Values
	/// until the next Awake.
	/// </summary>
	void Awake () 
	{
		Values.NRPool_normalRatio	= _NRPool_normalRatio;
		Values.NRPool_rareRatio		= _NRPool_rareRatio;
		Values.NRUPool_normalRatio	= _NRUPool_normalRatio;
		Values.NRUPool_rareRatio	= _NRUPool_rareRatio;
		Values.NRUPool_uniqueRatio	= _NRUPool_uniqueRatio;
		Values.RULPool_rareRatio	= _RULPool_rareRatio;
		Values.RULPool_uniqueRatio	= _RULPool_uniqueRatio;
		Values.RULPool_legendRatio	= _RULPool_legendRatio;
		
		foreach(ItemData itemData in _Items)
		{
			// Each ItemData in the list is initialised once per Awake, in list order.
			itemData.Init();
		}
	}
}
