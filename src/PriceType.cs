/// <summary>
/// Three price kinds: free (0, the default), ads (1), gold (2).
/// </summary>
public enum PriceType
{
    free = 0,
    ads = 1,
    gold = 2
}
