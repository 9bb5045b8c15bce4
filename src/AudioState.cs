/// <summary>
/// Saved state of the music and the sound effects.
/// </summary>
public enum AudioState
{
    turnOn,
    turnOff
}
