/// <summary>
/// Values are explicit and skip 3, 6, 7 and 12–14, which have no member.
/// </summary>
public enum Layer
{
    Default = 0,
    TransparentFX = 1,
    Ignore_Raycast = 2,
    Water = 4,
    UI = 5,
    Character = 8,
    Field = 9,
    Prop = 10,
    Field_Only = 11,
    Balloon = 15,
}
