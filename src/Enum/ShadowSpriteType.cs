//	▽▽▽	■ 2d 탑뷰에서 사용되는 2d Sprite Shadow의 사이즈 ■	▽▽▽
public enum ShadowSpriteType
{	
    Shadow_SSS = 0,			//-----   캐릭터 몸통 사이즈
	Shadow_SS,				//====	클수록
	Shadow_S,				//≡≡≡	≡≡ 
	Shadow_M,				//==	  ==
	Shadow_L,				//  ==
	Shadow_XL,				//   =
	Shadow_XXL,
	Shadow_XXXL,			
    Shadow_WolfRider,
    Max,
}
//	△△△	■ 2d 탑뷰에서 사용되는 2d Sprite Shadow의 사이즈 ■	△△△
