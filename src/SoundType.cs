/// <summary>
/// Sound identifiers; None is 0, Button 1, the rest counting upward.
/// </summary>
public enum SoundType
{
    None = 0,
    Button = 1,
    DieEnemy,
    WebThrow,
    Move,
    DiePlayer,
    HitBox,
    DieBoss,
    QuestReward,
    GetStuff,
    HitImmortal,
}
