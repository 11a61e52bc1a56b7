/// <summary>
/// Four face states, idle (0, the default) through hit (3).
/// </summary>
public enum FaceType
{
    idle = 0,
    die = 1,
    win = 2,
    hit = 3
}
