/// <summary>
/// Seven states valued zero to six in order, with None as the default zero.
/// </summary>
public enum GameState
{
    None,
    Tutorial,
    Prepare,
    Start,
    Pause,
    Play,
    End
}
