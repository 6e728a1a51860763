/// <summary>
/// Prologue progress states, where BattleComplete and DirectionComplete implicitly take values 1
/// and 2.
/// </summary>
public enum ProlougeState
{
    NonPlay = 0,
    BattleComplete,
    DirectionComplete,
}
