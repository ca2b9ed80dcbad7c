/// <summary>
/// Two members, with Sound as zero, the default, and Music as one.
/// </summary>
public enum AudioPlayers
{
    Sound,
    Music
}
