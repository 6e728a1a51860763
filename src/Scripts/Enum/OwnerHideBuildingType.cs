//체크 타입 기본(0) 주점,, 최대치는 건물개수
public enum OwnerHideBuildingType
{
    Pub = 0,
    Forge = 1,
    HallOfFame = 2,
    BlackMarket = 3,
    Max = 4,
}
