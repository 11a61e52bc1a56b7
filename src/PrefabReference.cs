/*
 * Derives from MonoBehaviourSingleton and holds enemy attack range and sniper trajectory prefabs.
 */
using UnityEngine;

public class PrefabReference : MonoBehaviourSingleton<PrefabReference>
{
    public GameObject enemyAttackRange;
    public GameObject enemySniperTrajectory;
}
