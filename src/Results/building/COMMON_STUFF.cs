public enum COMMON_STUFF
{
	FRAME_SELECTION = 48,	// 리스트 선택 프레임
}
