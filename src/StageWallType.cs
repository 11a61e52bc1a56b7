/// <summary>
/// Two wall kinds: attach (0, the default) and attach_no (1).
/// </summary>
public enum StageWallType
{
    attach = 0,
    attach_no = 1,
}
