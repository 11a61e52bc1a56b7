/// <summary>
/// Four target kinds, wall (0, the default) through disable (3).
/// </summary>
public enum PlayTargetType
{
    wall = 0,
    enemy = 1,
    item = 2,
    disable = 3,
}
