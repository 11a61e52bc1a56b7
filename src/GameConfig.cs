using UnityEngine;

public class GameConfig : MonoBehaviourSingleton<GameConfig>
{
    /// <summary>
    /// Set in the inspector; left unset, the count is 0.
    /// </summary>
    [SerializeField]
    public int PlayerImmortalStageCount;

    /// <summary>
    /// The gold a stage clear gives (GameResultInfo.rewardGold).
    /// </summary>
    [SerializeField]
    public int StageClearGold;
}
