/// <summary>
/// What a shop list cell shows: a character or a rope.
/// </summary>
public enum Item_Value
{
    Character = 0,
    Rope = 1,
}
