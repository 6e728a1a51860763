/*
 * Describes one condition attached to a passive ability and renders it as localized text for the
 * ability's description. Only the Status type produces text: it formats the status name, the
 * unsigned threshold and a more-than or less-than word into a template. Every other type returns
 * null, which the ability's description treats as empty.
 */
using UnityEngine;

[System.Serializable()]
public sealed class PassiveCondition
{
	public string description
	{
		get { return MakeDescription(); }
	}

	[SerializeField]
	private PassiveConditionType	_conditionType;
	public PassiveConditionType conditionType
	{
		get { return _conditionType; }
	}

	[SerializeField]
	private StatusType	_statusType;
	public StatusType statusType
	{
		get { return _statusType; }
	}

	[SerializeField]
	private float	_conditionValue;
	public float conditionValue
	{
		get { return _conditionValue; }
	}

	[SerializeField]
	private ConditionValueType	_conditionValueType;
	public ConditionValueType conditionValueType
	{
		get { return _conditionValueType; }
	}

	[SerializeField]
	private ApplicationValueType	_applicationValueType;
	public ApplicationValueType applicationValueType
	{
		get { return _applicationValueType; }
	}

	public void ReleaseSelf(){}
	public void Init()		   {}
	public string MakeDescription()
	{
		string			strResult = null;

		switch(_conditionType)
		{
		case PassiveConditionType.Status:
		{
			string	value = TextManager.GetText("Ability_Condition_Status_D");
			string	status = TextManager.GetText(EnumUtil.GetStringValue(_statusType));
			string	number = Mathf.Abs(_conditionValue).ToString();
			string	moreLess = null;
			// The percent sign follows the application value type, so a threshold of 50 shows as
			// 50% for Percent.
			if(ApplicationValueType.Percent == _applicationValueType)
			{
				number = number + "%";
			}
			// Any other comparison type leaves moreLess null, which string.Format renders as
			// empty.
			if(ConditionValueType.MoreThan == _conditionValueType)
			{
				moreLess = TextManager.GetText("Value_MoreThan");
			}
			else if(ConditionValueType.LessThan == _conditionValueType)
			{
				moreLess = TextManager.GetText("Value_LessThan");
			}
			strResult = string.Format(value, status, number, moreLess);
			break;
		}

		case PassiveConditionType.Critical:
		{
			break;
		}
		}
		return strResult;
	}
}
