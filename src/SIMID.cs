/// <summary>
/// The phone operator of the SIM card, as the pay bridge reports it.
/// </summary>
public enum SIMID
{
    NULL,
    MM,
    UNI,
    E
}
