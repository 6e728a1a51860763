/*
 * Holds one achievement list entry: the shared list item fields plus a title, a color and a new
 * flag. All values are fixed at construction.
 */
using UnityEngine;

public class AchievementListData : CRListItemData 
{
	private string _title;
	private Color _color;
	
	private bool _itsNew;
	
	public AchievementListData(int index, EasyMotion2D.Sprite sprite, string title, Color color, bool itsNew)
		: base(ListElementType.Achievement, index, sprite)
	{
		_title = title;
		_color = color;
		
		_itsNew = itsNew;
	}
	
	/// <summary>
	/// Drops the title, then the base call drops the sprite.
	/// </summary>
	public void ReleaseSelf()
	{
		_title = null;
		
		base.ReleaseSelf();
	}
	
	public string title
	{
		get 
		{
			return _title;
		}
	}
	
	public Color color
	{
		get 
		{
			return _color;
		}
	}
	
	public bool itsNew
	{
		get 
		{
			return _itsNew;
		}
	}
}
