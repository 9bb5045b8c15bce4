/// <summary>
/// The state of one day of the daily sign-in.
/// </summary>
public enum SignID
{
    NULL,
    UnSign,
    Signed
}
