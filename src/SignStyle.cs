/// <summary>
/// How a missed day is handled by the daily sign-in.
/// </summary>
public enum SignStyle
{
    Long,
    Short
}
