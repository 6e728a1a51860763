/*
 * Carries the text for a popup dialog (a title, three description lines and two button labels)
 * plus a currency type, all exposed through read-only properties.
 */
using UnityEngine;

public class PopupDialogParamData
{
	private	string					_title;
	private	string					_description_0;
	private string					_description_1;
	private	string					_description_2;
	private	string					_button_0;
	private	string					_button_1;
	private	CurrencyType			_currencyType;

	public PopupDialogParamData(string title, string desc0, string desc1, string desc2, string button0, string button1, CurrencyType currencyType)
	{
		Init(title, desc0, desc1, desc2, button0, button1, currencyType);
	}

	/// <summary>
	/// Nulls every string but leaves the currency type unchanged; Init can refill the object
	/// afterwards.
	/// </summary>
	public void ReleaseSelf()
	{
		_title = _description_0 = _description_1 = _description_2 = _button_0 = _button_1 = null;
	}

	/// <summary>
	/// Overwrites all seven values at once; the constructor uses it, and calling it again reuses an
	/// instance.
	/// </summary>
	public void Init(string title, string desc0, string desc1, string desc2, string button0, string button1, CurrencyType currencyType)
	{
		_title = title;
		_description_0 = desc0;
		_description_1 = desc1;
		_description_2 = desc2;
		_button_0 = button0;
		_button_1 = button1;
		_currencyType = currencyType;
	}

	public string title						{get {return _title;}}
	public string description_0				{get {return _description_0;}}
	public string description_1				{get {return _description_1;}}
	public string description_2				{get {return _description_2;}}
	public string button_0					{get {return _button_0;}}
	public string button_1					{get {return _button_1;}}
	public CurrencyType currencyType		{get {return _currencyType;}}
}
