/*
 * Describes one passive ability as serialized data and turns it into text for the player.
 * MakeDescription picks a localized template by ability type, formats the value, chance, time or
 * skill into it, and puts the first condition's text in front. The description property reruns it
 * on every read. Init only fills in a default interval, and ReleaseSelf releases the conditions
 * and drops them.
 */
using UnityEngine;

[System.Serializable()]
public sealed class PassiveAbility
{
	/// <summary>
	/// Built fresh on each read, so every access runs the TextManager lookups again.
	/// </summary>
	public string description
	{
		get { return MakeDescription(); }
	}

	[SerializeField]
	private PassiveAbilityType	_abilityType;
	public PassiveAbilityType abilityType
	{
		get { return _abilityType; }
	}

	[SerializeField]
	private PassiveCondition[]	_conditions;
	public PassiveCondition[] conditions
	{
		get { return _conditions; }
	}

	[SerializeField]
	private StatusType	_statusType;
	public StatusType statusType
	{
		get { return _statusType; }
	}

	[SerializeField]
	private	MercenaryActiveSkillId	_applicationSkill;
	public MercenaryActiveSkillId applicationSkill
	{
		get { return _applicationSkill; }
	}

	[SerializeField]
	private bool	_isWhole = false;
	public bool isWhole
	{
		get { return _isWhole; }
	}

	[SerializeField]
	private float	_invokingChance;
	public float invokingChance
	{
		get { return _invokingChance; }
	}

	[SerializeField]
	private float	_intervalTime;
	public float intervalTime
	{
		get{ return _intervalTime; }
	}

	[SerializeField]
	private float	_continuanceTime;
	public float continuanceTime
	{
		get{ return _continuanceTime; }
	}

	[SerializeField]
	private float	_applicationValue;
	public float applicationValue
	{
		get { return _applicationValue; }
	}

	[SerializeField]
	private ApplicationValueType	_applicationValueType;
	public ApplicationValueType applicationValueType
	{
		get { return _applicationValueType; }
	}

	[SerializeField]
	private	bool _isChangedColor = false;
	public	bool isChangedColor
	{
		get { return _isChangedColor; }
	}

	[SerializeField]
	private	Color _color;
	public	Color color
	{
		get{ return _color; }
	}

	public void ReleaseSelf()
	{
		if(null != _conditions)
		{
			for(int i=0, max=_conditions.Length ; i<max ; ++i)
			{
				if(null != _conditions[i])
				{
					_conditions[i].ReleaseSelf();
					_conditions[i] = null;
				}
			}
			_conditions = null;
		}
	}

	/// <summary>
	/// 설명 클립 적용.
	/// </summary>
	/// <returns>The description.</returns>
	public string MakeDescription()
	{
		// Stays null for ability types that have no case below.
		string strResult = null;
		switch(_abilityType)
		{
		case PassiveAbilityType.DefaultStatus:
		case PassiveAbilityType.Status:
		{
			string	value = null;
			string	status = TextManager.GetText(EnumUtil.GetStringValue(_statusType));
			// The sign is carried by the Value_Up or Value_Down word instead, so -15 as a percent
			// shows as 15% with the down word; a value of 0 leaves upDown null, which
			// string.Format renders as empty.
			string	number = Mathf.Abs(_applicationValue).ToString();
			string	upDown = null;
			// _isWhole chooses between the all-status and default-status templates; the arguments
			// passed to them are the same.
			if(true == _isWhole) {
				value = TextManager.GetText("Ability_StatusAll_D");
			}else {
				value = TextManager.GetText("Ability_StatusDefault_D");
			}
			if(ApplicationValueType.Percent == _applicationValueType) {
				number += "%";
			}
			if(0f > _applicationValue) {
				upDown = TextManager.GetText("Value_Down");
			}else if(0f < _applicationValue) {
				upDown = TextManager.GetText("Value_Up");
			}
			// The template arguments are status, number and direction, in that order.
			strResult = string.Format(value, status, number, upDown);
			break;
		}

		case PassiveAbilityType.AttackStatusEffect:
		{
			string	value = TextManager.GetText("Ability_Attack_StatusEffect_D");
			// The chance is printed as stored, with no percent sign added.
			string	probability = _invokingChance.ToString();
			string	status = TextManager.GetText(EnumUtil.GetStringValue(_statusType));
			string	number = Mathf.Abs(_applicationValue).ToString();
			string	upDown = null;
			if(ApplicationValueType.Percent == _applicationValueType) {
				number = number + "%";
			}
			if(0f > _applicationValue) {
				upDown = TextManager.GetText("Value_Down");
			}else if(0f < _applicationValue) {
				upDown = TextManager.GetText("Value_Up");
			}
			strResult = string.Format(value, probability, status, upDown);
			break;
		}

		case PassiveAbilityType.Poison:
		{
			string	value = TextManager.GetText("Ability_Attack_Poison_D");
			string	probability = _invokingChance.ToString();
			// Poison always adds a percent sign, whatever the application value type.
			string	number = Mathf.Abs(_applicationValue).ToString() + "%";
			string	time = _continuanceTime.ToString();
			strResult = string.Format(value, probability, number, time);
			break;
		}

		case PassiveAbilityType.Stun:
		{
			string	value = TextManager.GetText("Ability_Attack_Stun_D");
			string	probability = _invokingChance.ToString();
			string	time = _continuanceTime.ToString();
			// Stun takes only the chance and the duration, both printed as stored.
			strResult = string.Format(value, probability, time);
			break;
		}

		case PassiveAbilityType.DrainBlood:
		{
			string	value = TextManager.GetText("Ability_Attack_DrainBlood_D");
			// The drain amount is printed with no percent sign and no direction word.
			string	number = Mathf.Abs(_applicationValue).ToString();
			strResult = string.Format(value, number);
			break;
		}

		case PassiveAbilityType.Piercing:
		{
			// Piercing has no arguments, so the template text is used as it is.
			strResult = TextManager.GetText("Ability_Attack_Piercing_D");
			break;
		}

		case PassiveAbilityType.HitStatusEffect:
		{
			string	value = TextManager.GetText("Ability_Hit_StatusEffect_D");
			string	probability = _invokingChance.ToString();
			string	status = TextManager.GetText(EnumUtil.GetStringValue(_statusType));
			string	number = Mathf.Abs(_applicationValue).ToString();
			string	upDown = null;
			if(ApplicationValueType.Percent == _applicationValueType) {
				number = number + "%";
			}
			if(0f > _applicationValue) {
				upDown = TextManager.GetText("Value_Down");
			}else if(0f < _applicationValue) {
				upDown = TextManager.GetText("Value_Up");
			}
			strResult = string.Format(value, probability, status, upDown);
			break;
		}

		case PassiveAbilityType.AntiStun:
		{
			string	value = TextManager.GetText("Ability_Hit_AntiStun_D");
			string	probability = _invokingChance.ToString();
			// AntiStun shows only the chance.
			strResult = string.Format(value, probability);
			break;
		}

		case PassiveAbilityType.Regeneration:
		{
			string	value = TextManager.GetText("Ability_Buff_Regeneration_D");
			// Init replaces an interval of zero or less with 1, but this reads the field directly,
			// so the time shown depends on whether Init has run.
			string	time = _intervalTime.ToString();
			string	number = Mathf.Abs(_applicationValue).ToString();
			if(ApplicationValueType.Percent == _applicationValueType) {
				number = number + "%";
			}
			strResult = string.Format(value, time, number);
			break;
		}

		case PassiveAbilityType.SkillPower:
		{
			string	value = TextManager.GetText("Ability_Skill_Power_D");
			string	skill = string.Empty;
			string	number = Mathf.Abs(_applicationValue).ToString();
			string	upDown = null;
			if(MercenaryActiveSkillId.None != _applicationSkill) {
				// The skill id is cast to SkillId and its enum name is used as the text key; the
				// result is put in brackets, and with None the skill argument is an empty string.
				skill = TextManager.GetText(((SkillId)_applicationSkill).ToString());
				skill = "[" + skill + "]";
			}
			if(ApplicationValueType.Percent == _applicationValueType) {
				number = number + "%";
			}
			if(0f > _applicationValue) {
				upDown = TextManager.GetText("Value_Down");
			}else if(0f < _applicationValue) {
				upDown = TextManager.GetText("Value_Up");
			}
			strResult = string.Format(value, skill, number, upDown);
			break;
		}

		case PassiveAbilityType.SkillCoolTime:
		{
			string	value = TextManager.GetText("Ability_Skill_Cooltime_D");
			string	skill = string.Empty;
			string	number = Mathf.Abs(_applicationValue).ToString();
			string	upDown = null;
			if(MercenaryActiveSkillId.None != _applicationSkill) {
				// Here the bracketed text is the SkillId name itself, not a TextManager lookup.
				skill = ((SkillId)_applicationSkill).ToString();
				skill = "[" + skill + "]";
			}
			if(ApplicationValueType.Percent == _applicationValueType) {
				number = number + "%";
			}
			if(0f > _applicationValue) {
				upDown = TextManager.GetText("Value_Down");
			}else if(0f < _applicationValue) {
				upDown = TextManager.GetText("Value_Up");
			}
			strResult = string.Format(value, skill, number, upDown);
			break;
		}

		case PassiveAbilityType.NewSkill:
		{
			string	value = TextManager.GetText("Ability_Skill_New_D");
			string	skill = TextManager.GetText(((SkillId)_applicationSkill).ToString());
			strResult = string.Format(value, skill);
			break;
		}

		case PassiveAbilityType.Exp:
		{
			// Exp and ClearGold never add a percent sign, whatever the application value type.
			string	value = TextManager.GetText("Ability_Etc_Exp_D");
			string	number = Mathf.Abs(_applicationValue).ToString();
			string	upDown = null;
			if(0f > _applicationValue) {
				upDown = TextManager.GetText("Value_Down");
			}else if(0f < _applicationValue) {
				upDown = TextManager.GetText("Value_Up");
			}
			strResult = string.Format(value, number, upDown);
			break;
		}

		case PassiveAbilityType.ClearGold:
		{
			string	value = TextManager.GetText("Ability_Etc_ClearGold_D");
			string	number = Mathf.Abs(_applicationValue).ToString();
			string	upDown = null;
			if(0f > _applicationValue) {
				upDown = TextManager.GetText("Value_Down");
			}else if(0f < _applicationValue) {
				upDown = TextManager.GetText("Value_Up");
			}
			strResult = string.Format(value, number, upDown);
			break;
		}
		}

		// Every condition gets Init, whose body in PassiveCondition is empty, and only the first
		// condition's text is put in front, with no separator; a null condition text adds nothing.
		if(0 < _conditions.Length)
		{
			for(int i=0 ; i< _conditions.Length ; ++i)
			{
				_conditions[i].Init();
			}
			strResult = _conditions[0].description + strResult;
		}
		return strResult;
	}

	/// <summary>
	/// Init this instance.
	/// </summary>
	public void Init()
	{
		// An interval of 0 or -2 becomes 1, while 0.5 is kept.
		if(0f >= _intervalTime) {
			_intervalTime = 1f;
		}
	}
}
