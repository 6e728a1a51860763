public enum SpriteNameIndexOf
{
	BD_IG = 6,				// BD_Inner_Assets 의 공용 그룹
	BD_IG_Item = 41,		// 빈 아이템 슬롯 이미지
	BD_Inner_Count = 41,	// 페이지 카운트 텍스트 depth
}
