using UnityEngine;

/// <summary>
/// A stage piece whose hit collider (tag "Item04_Hited") StageAttackCheck marks as checked once it
/// has pushed.
/// </summary>
public class Load04 : MonoBehaviour
{
    public bool isChecked;
}
