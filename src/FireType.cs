/// <summary>
/// Four fire modes, from none (0, the default) to always (3).
/// </summary>
public enum FireType
{
    none = 0,
    move = 1,
    stand = 2,
    always = 3,
}
