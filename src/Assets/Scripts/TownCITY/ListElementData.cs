/*
 * Holds a mutable record of a list element's type, its index and the index of its list;
 * ReleaseSelf has nothing to free.
 */
using UnityEngine;

public class ListElementData
{
	private ListElementType _type;
	private int _index;
	private int _listIndex;
	
	public ListElementData(ListElementType type, int index, int listIndex)
	{
		_type = type;
		_index = index;
		_listIndex = listIndex;
	}
	
	public void ReleaseSelf()
	{
	}
	
	public ListElementType type
	{
		get { return _type; }
		set { _type = value; }
	}
	
	public int index
	{
		get { return _index; }
		set { _index = value; }
	}
	
	public int listIndex
	{
		get { return _listIndex; }
		set { _listIndex = value; }
	}
}
