/// <summary>
/// Item kinds; none is 0, then character 1 and rope 2.
/// </summary>
public enum ItemType
{
    none = 0,
    character,
    rope,
}
