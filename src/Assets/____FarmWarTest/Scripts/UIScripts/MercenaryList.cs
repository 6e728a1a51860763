/*
 * Carries one mercenary entry for a list: the base type, index and sprite plus name, level, class,
 * attack and defence, each readable and writable through a property.
 */
using UnityEngine;
public class MercenaryListData : CRListItemData
{
	private string _name;
	private int _level;
	private string _classType;
	private int _atkPower;
	private int _defPower;
	
	public MercenaryListData( ListElementType elementType, int index, EasyMotion2D.Sprite sprite, string name, int level, string classType, int atkPower, int defPower ) : base( elementType, index, sprite ) 
	{
		_name = name;
		_level = level;
		_classType = classType;
		_atkPower = atkPower;
		_defPower = defPower;
	}
	
	/// <summary>
	/// Drops the two string references before the base release; the numeric fields keep their
	/// values.
	/// </summary>
	public void ReleaseSelf()
	{
		_name = null;
		_classType = null;
		
		base.ReleaseSelf();
	}
	
	public string name 		{ get { return _name; } 		set { _name = value; } }
	public int level 		{ get { return _level; } 		set { _level = value; } }
	public string classType { get { return _classType; } 	set { _classType = value; } }
	public int atkPower 	{ get { return _atkPower; } 	set { _atkPower = value; } }
	public int defPower 	{ get { return _defPower; } 	set { _defPower = value; } }
}
