/*
 * Holds one shared set of passive bonus values as static fields. Plain get/set properties sit over
 * them, so every caller reads and writes the same numbers with no instance involved. Clear sets
 * all twelve values back to zero.
 */
using UnityEngine;

// 이 데이터는 캐릭터당 하나의 캐릭터 데이터에서 공통적으로 봐야 하는것이므로 static으로 넣어줍니다
public sealed class CommonPassiveValue
{
	#region status
	public static int percentMaxHp
	{
		get { return _percentMaxHp; }
		set { _percentMaxHp = value; }
	}
	public static int percentAtk
	{
		get { return _percentAtk; }
		set { _percentAtk = value; }
	}
	public static int percentDef
	{
		get { return _percentDef; }
		set { _percentDef = value; }
	}
	public static int percentSpd
	{
		get { return _percentSpd; }
		set { _percentSpd = value; }
	}
	public static int percentCri
	{
		get { return _percentCri; }
		set { _percentCri = value; }
	}
	public static int percentCriMultiple
	{
		get { return _percentCriMultiple; }
		set { _percentCriMultiple = value; }
	}
	public static int percentMov
	{
		get { return _percentMov; }
		set { _percentMov = value; }
	}
	public static int percentRange
	{
		get { return _percentRange; }
		set { _percentRange = value; }
	}
	#endregion

	#region skill
	/// <summary>
	/// Skill bonuses are stored as float, unlike the int status and other bonuses, so fractional
	/// amounts are kept here.
	/// </summary>
	public static float percentSkillPower
	{
		get { return _percentSkillPower; }
		set { _percentSkillPower = value; }
	}
	public static float percentSkillCoolTime
	{
		get { return _percentSkillCoolTime; }
		set { _percentSkillCoolTime = value; }
	}
	#endregion

	#region other
	public static int percentExp
	{
		get { return _percentExp; }
		set { _percentExp = value; }
	}
	public static int percentGold
	{
		get { return _percentGold; }
		set { _percentGold = value; }
	}
	#endregion

	/// <summary>
	/// These initial zeros match what Clear writes, so a reset gives the same state as a fresh
	/// start.
	/// </summary>
	static int _percentMaxHp = 0;
	static int _percentAtk = 0;
	static int _percentDef = 0;
	static int _percentSpd = 0;
	static int _percentCri = 0;
	static int _percentCriMultiple = 0;
	static int _percentMov = 0;
	static int _percentRange = 0;
	
	static float _percentSkillPower = 0f;
	static float _percentSkillCoolTime = 0f;
	
	static int _percentExp = 0;
	static int _percentGold = 0;	

	#region public
	/// <summary>
	/// The values are static and keep whatever was last assigned until this is called, so it must
	/// run before new bonuses are summed in.
	/// </summary>
	public static void Clear()
	{
		_percentMaxHp = 0;
		_percentAtk = 0;
		_percentDef = 0;
		_percentSpd = 0;
		_percentCri = 0;
		_percentCriMultiple = 0;
		_percentMov = 0;
		_percentRange = 0;
		
		_percentSkillPower = 0f;
		_percentSkillCoolTime = 0f;
		
		_percentExp = 0;
		_percentGold = 0;	
	}
	#endregion
}
