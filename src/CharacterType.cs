/// <summary>
/// Three members, with None as zero, so an unset field reads None.
/// </summary>
public enum CharacterType
{
    None,
    Player,
    Enemy
}
