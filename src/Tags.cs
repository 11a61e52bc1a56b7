/// <summary>
/// The tags the player's scripts compare colliders with.
/// </summary>
public static class Tags
{
    public const string Obstacle = "Obstacle";
    public const string WebSwingTarget = "WebSwingTarget";
    public const string Enemy = "Enemy";
    public const string Missile = "Missile";
}
