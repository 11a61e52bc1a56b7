/// <summary>
/// Two in-app items; removeAds is 0, so it is the default.
/// </summary>
public enum InAppItemType
{
    removeAds = 0,
    allInOne01 = 1,
}
