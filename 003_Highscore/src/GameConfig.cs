using UnityEngine;

public class GameConfig : MonoBehaviourSingleton<GameConfig>
{
    /// <summary>
    /// Set in the inspector; left unset, the count is 0.
    /// </summary>
    [SerializeField]
    public int PlayerImmortalStageCount;
}
