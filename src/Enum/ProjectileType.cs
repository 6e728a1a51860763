//Prefab 폴더 아래 경로, 또는 인스팩터로 지정할 것
public enum ProjectileType
{
    Arrow = 0,

    MagicBallRed,
    MagicBallWhite,

    Bomb,
    StunBomb,
    StraightBomb,

    PoisonBall,
    
    OculusDefaultBall,
    OculusBigBall,

    InannaSummon,
}
