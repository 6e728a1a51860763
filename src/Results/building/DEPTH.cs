public enum DEPTH
{
	ACHIEVEMENT = 33,		// 업적 리스트 : 이미지 38, 선택 36, New 34, 타이틀 41
}
