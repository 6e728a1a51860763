/// <summary>
/// On is zero, so a field left at its default reads On.
/// </summary>
public enum OnOffType
{
    On = 0,                                                             
    Off,
}
