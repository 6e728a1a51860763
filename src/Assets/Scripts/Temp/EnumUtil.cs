using UnityEngine;
using System;
using System.ComponentModel;

public static class EnumUtil 
{	
	#region Public Methods
	
	/// <summary>
	/// Gets description attribute of enum
	/// Enum Test { [Description("description value")] one, two }
	/// </summary>
	/// <param name="enumValue">enum</param>
	/// <returns>Returns description value</returns>
	public static string GetStringValue(this Enum enumValue)
	{
		// For a value with no declared name, ToString yields a number, GetField returns null and
		// the next line throws NullReferenceException.
		var fi = enumValue.GetType().GetField(enumValue.ToString());
		var attributes =(DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
		
		if (attributes.Length > 0)
		{
			// Only the first Description attribute is used.
			return attributes[0].Description;
		}
		else
		{
			return enumValue.ToString();
		}
	}
	
	/// <summary>
	/// Gets an enum value from the specified type 
	/// and description or value
	/// </summary>
	/// <param name="enumType">Enum type</param>
	/// <param name="stringValue">Description or value</param>
	/// <returns>The object or an exception</returns>
	
	public static object GetEnumValue(Type enumType, string stringValue)
	{
		string[] names = Enum.GetNames(enumType);
		
		foreach(string name in names)
		{
			// Matches either the Description text or the plain name. Names come in value order, so
			// with duplicate descriptions the lowest value wins.
			if (GetStringValue((Enum)Enum.Parse(enumType, name)).Equals(stringValue))
			{
				return Enum.Parse(enumType, name);
			}
		}
		
		// Thrown when neither a description nor a name matches; the comparison is case-sensitive.
		throw new ArgumentException("The string is not a description " +
		                            "or value of the specified enum.");
	}
	
	/// <summary>
	/// Converts an enum to an array
	/// </summary>
	/// <param name="enumValue">A value of the enum type</param>
	/// <returns>All values of the enum type</returns>
	public static Array EnumToArray(Enum enumValue)
	{
		Type enumType = enumValue.GetType();
		
		if (enumType.BaseType != typeof(Enum))
		{
			throw new ArgumentException("T must be a System.Enum");
		}
		
		return Enum.GetValues(enumType);
	}
	
	#endregion Public Methods
}
