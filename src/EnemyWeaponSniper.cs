using RootMotion.FinalIK;
using UnityEngine;

/// <summary>
/// Marker component with no behaviour of its own.
/// </summary>
public class EnemyWeaponSniper : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
