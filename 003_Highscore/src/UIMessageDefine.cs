/// <summary>
/// The debug members are implicitly 2 and 3, following SelectStuff.
/// </summary>
public enum UIMessageDefine
{
    SelectCharacter = 0,
    SelectStuff = 1,

    // Debug State
    EnableDebugUI,
    DisableDebugUI,
}
