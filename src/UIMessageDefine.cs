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

    // Play screen
    PLAY_BOSS_INTRO,
    CLEAR_BOSS_INTRO,
    SHOW_BOSS_HPUI,
}
