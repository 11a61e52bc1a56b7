/// <summary>
/// Four directions numbered clockwise, from up (0) to left (3).
/// </summary>
public enum Direction
{
    up = 0,
    right = 1,
    down = 2,
    left = 3,
}
