/// <summary>
/// None is 0, so default(RotateDirection) means no spin.
/// </summary>
public enum RotateDirection
{
    None = 0,
    Right = 1,
    Middle = 2,
    Left = 3,
}
