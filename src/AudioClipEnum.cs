/// <summary>
/// Names nine sound clips, valued zero to eight in declaration order.
/// </summary>
public enum AudioClipEnum
{
    Attack,
    BeHit,
    Drop,
    EatProp,
    EatStar,
    EatStar2,
    Fly,
    HitWall,
    Paa,
}
