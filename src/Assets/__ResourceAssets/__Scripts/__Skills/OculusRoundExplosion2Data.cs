using UnityEngine;							// 유니티 전용 변수 등을 사용하려면 추가해야 함.
using System.Collections;					// IEnumerator를 사용하려면 추가해야 함.
using System.Collections.Generic;			// List를 사용하려면 추가해야 함.

[System.Serializable]
public sealed class OculusRoundExplosion2Data : BaseActiveSkillData
{
	////// 외부 설정 변수.
	[SerializeField]						private	float						_damageMultiple;

	public float damageMultiple						{ get { return _damageMultiple; } }

	
	// 1. 개체 초기화.
	public override void Init()
	{
		_skillId						= SkillId.OculusRoundExplosion2;
		_nameKey						= EnumUtil.GetStringValue(_skillId);
		_descriptionKey					= EnumUtil.GetStringValue(_skillId) + "_D";
		_skillSpriteIndex				= 0;

		// 각 캐릭터의 사이즈에 따라, 정렬 기준이 달라서... 일정 범위 내에 사용할 수 있도록 버그 처리.
		_effectiveRangeX				= 200;
		_effectiveRangeY				= 60;
	}	// Init() 끝.
}	// class 끝.
