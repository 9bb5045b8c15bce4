/// <summary>
/// The three gift packs that SystemModel and GiftModel show.
/// </summary>
public enum GiftID
{
    Novice,
    Super,
    Large
}
