/// <summary>
/// Explicit values 0 to 3 fix each bar kind; unset fields hold HPBarMercenary.
/// </summary>
public enum ProgressBarType
{
    HPBarMercenary = 0,
    HPBarEnemy = 1,
    ExpBar = 2,
    LoadingBar = 3,
}
