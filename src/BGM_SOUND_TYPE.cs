/// <summary>
/// Music kinds for SoundManager.PlayBGMSound; every kind but DAMAGE loops.
/// </summary>
public enum BGM_SOUND_TYPE
{
    LOBBY,
    STAGE,
    GIMMICK,
    DAMAGE,
}
