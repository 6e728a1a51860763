/*
 * Holds the four read-only strings that AchieveDescDialog.SetText displays. A null buttonText
 * makes that dialog hide its button. ReleaseSelf nulls the strings before the base release runs.
 */
using UnityEngine;

public class AchieveDescParamData : DescriptionParamData
{
	private string _title;
	private string _description;
	private string _rewardDescription;

	// 하단 버튼에 들어갈 text. 받을 보상이 없으면 null
	private string _buttonText;

	public AchieveDescParamData(string title, string description, string rewardDescription, string buttonText)
	{
		_title				= title;
		_description		= description;
		_rewardDescription	= rewardDescription;
		_buttonText			= buttonText;
	}

	/// <summary>
	/// Because this method is declared with new rather than override, it runs only when called
	/// through an AchieveDescParamData reference. A call through a DescriptionParamData reference
	/// runs only the base version.
	/// </summary>
	public new void ReleaseSelf()
	{
		_title				= null;
		_description		= null;
		_rewardDescription	= null;
		_buttonText			= null;

		base.ReleaseSelf();
	}

	public string title
	{
		get { return _title; }
	}

	public string description
	{
		get { return _description; }
	}

	public string rewardDescription
	{
		get { return _rewardDescription; }
	}

	public string buttonText
	{
		get { return _buttonText; }
	}
}
