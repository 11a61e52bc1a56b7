using UnityEngine;

/// <summary>
/// A stage piece whose hit collider (tag "Item03_Hited") StageAttackCheck marks as checked once it
/// has pushed.
/// </summary>
public class Load03 : MonoBehaviour
{
    public bool isChecked;
}
