public enum SceneTypeForAd
{
    None = 0,

    Loading,                                                          //로딩 화면

//  타운씬에서 로드하는 값 설정
    BlackMarket,
}
