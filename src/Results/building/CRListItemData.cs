/*
 * Base record for one list entry, holding its element type, its index and a sprite. ReleaseSelf
 * drops only the sprite reference.
 */
using UnityEngine;

public class CRListItemData 
{
	private ListElementType	_elementType;
	private int _index;
	
	private EasyMotion2D.Sprite	_sprite;
	
	public CRListItemData(ListElementType elementType, int index, EasyMotion2D.Sprite sprite)
	{
		_elementType = elementType;
		_index = index;
		
		_sprite = sprite;
	}
	
	public void ReleaseSelf()
	{
		_sprite = null;
	}
	
	public ListElementType elementType
	{
		get 
		{
			return _elementType;
		}
	}
	
	public int index
	{
		get 
		{
			return _index;
		}
	}
	
	public EasyMotion2D.Sprite sprite
	{
		get 
		{
			return _sprite;
		}
		// The sprite is the only field that can change after construction.
		set 
		{
			_sprite = value;
		}
	}
}
