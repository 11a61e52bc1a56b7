/// <summary>
/// Nine enemy animation states with explicit values zero through eight.
/// </summary>
public enum EnemyAnimType
{
    Stand = 0,
    Walk = 1,
    Jump = 2,
    JumpInAir = 3,
    Down = 4,
    Run = 5,
    Win = 6,
    StandJump = 7,
    Attack = 8,
}
