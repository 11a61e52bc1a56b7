/// <summary>
/// Values start at 1, so default(RotateDirection) is 0 and matches no member.
/// </summary>
public enum RotateDirection
{
    Right = 1,
    Middle = 2,
    Left = 3,
}
