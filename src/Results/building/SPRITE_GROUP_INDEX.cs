public enum SPRITE_GROUP_INDEX
{
	COMMON_STUFF = 6,		// BD_Inner_Assets 의 공용 그룹 (버튼, 아이콘, 슬롯 프레임)
}
