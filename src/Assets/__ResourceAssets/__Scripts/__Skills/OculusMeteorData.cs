using UnityEngine;							// 유니티 전용 변수 등을 사용하려면 추가해야 함.
using System.Collections;					// IEnumerator를 사용하려면 추가해야 함.
using System.Collections.Generic;			// List를 사용하려면 추가해야 함.

[System.Serializable]
public sealed class OculusMeteorData : BaseActiveSkillData
{
	[SerializeField]						private	float						_damageMultiple;
	public float damageMultiple						{ get { return _damageMultiple; } }
	// 1. 개체 초기화.
	public override void Init()
	{
		_skillId						= SkillId.OculusMeteor;
		_nameKey						= EnumUtil.GetStringValue(_skillId);
		_descriptionKey					= EnumUtil.GetStringValue(_skillId) + "_D";
		_skillSpriteIndex				= 0;
	}	// Init() 끝.
}	// class 끝.
