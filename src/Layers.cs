/// <summary>
/// The layer names the web's raycasts use, and the height of the plane the fallback ray runs along.
/// </summary>
public static class Layers
{
    public const string Environment = "Environment";
    public const string Wall = "Wall";
    public const string Dynamic = "Dynamic";
    public const string Enemy = "Enemy";

    public const float EnvironmentY = 0f;
}
