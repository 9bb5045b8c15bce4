/// <summary>
/// Whether the player has been asked for a review.
/// </summary>
public enum ReviewState
{
    Off,
    On
}
