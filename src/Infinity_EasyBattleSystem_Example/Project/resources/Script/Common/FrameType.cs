using UnityEngine;

/// <summary>
/// Values run by position from NormalConfirm 0 to BuildingPopup 11; add new frames at the end so
/// existing numbers stay put.
/// </summary>
public enum FrameType
{
	NormalConfirm = 0,			// Note: 노말 확인 팝업 (OK 버튼 하나)
	BattlePopup,				// Note: 전투 진행 중에 쓰이는 일반 팝업
	BattleResult,				// Note: 전투 종료 후 쓰이는 팝업
	BattleSpeech,				// Note: 전투 진행 중에 쓰이는 대화창 (얼굴 아이콘 포함)
	BattleSpeechNameTag,		// Note: 대화창 위에 붙는 이름표
	StageSelectDescription,		// Note: 아레나 선택화면에 쓰이는 사이드 창
	MercenaryInvenDialog,
	MercenarySlotDialog,
	DescriptionDialog,
	TabDialog,					// Note: 탭 다이얼로그
	EntrySlotDialog,
	
	BuildingPopup,
}
