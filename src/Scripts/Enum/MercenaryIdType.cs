/// <summary>
/// Aaron is 0 through Axmed at 13, so Max equals fourteen, the count of named entries.
/// </summary>
public enum MercenaryId
{
    None = -1,
    Aaron = 0,
    Konrad,
    Harry,
    Walter,
    Olga,
    Hilda,
    Landora,
    Angela,
    Lisianthus,
    Azra,
    Kelvin,
    Ariana,
    Emily,
    Axmed,
    Max
}
