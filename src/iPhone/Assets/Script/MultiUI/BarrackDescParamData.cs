/*
 * Holds mutable display strings for a barrack description, with a type tag that starts as None.
 * Callers fill each field through its setter.
 */
using UnityEngine;

public class BarrackDescParamData : DescriptionParamData
{
	private BarrackDescDataType _paramType;

	private string _name;
	private string _atkPower;
	private string _defPower;
	private string _healthPoint;
	private string _description;

	public BarrackDescParamData()
	{
		_paramType = BarrackDescDataType.None;
	}

	/// <summary>
	/// Declared with new, so this runs only through a BarrackDescParamData reference. It nulls the
	/// strings and leaves paramType as it is.
	/// </summary>
	public new void ReleaseSelf()
	{
		_name			= null;
		_atkPower		= null;
		_defPower		= null;
		_healthPoint	= null;
		_description	= null;

		base.ReleaseSelf();
	}

	public BarrackDescDataType paramType
	{
		get { return _paramType; }
		set { _paramType = value; }
	}

	public string name
	{
		get { return _name; }
		set { _name = value; }
	}

	public string atkPower
	{
		get { return _atkPower; }
		set { _atkPower = value; }
	}

	public string defPower
	{
		get { return _defPower; }
		set { _defPower = value; }
	}

	public string healthPoint
	{
		get { return _healthPoint; }
		set { _healthPoint = value; }
	}

	public string description
	{
		get { return _description; }
		set { _description = value; }
	}
}
