/// <summary>
/// Gives eleven reward popup layers consecutive depths 29 to 39, from RewardIcon lowest to RewardBG
/// highest.
/// </summary>
public enum RewardDepth
{
    //Reward 팝업 Depth
    RewardIcon          = 29,
    RewardText          = 30,
    RewardTextShadow    = 31,
    RewardImages        = 32,
    RewardFrame         = 33,
    RewardFog_0         = 34,
    RewardFog_1         = 35,
    RewardFog_2         = 36,
    RewardCircle        = 37,
    RewardTitleBG       = 38,
    RewardBG            = 39,
}
