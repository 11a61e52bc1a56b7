using UnityEngine;

/// <summary>
/// A stage piece whose hit collider (tag "Item02_Hited") StageAttackCheck marks as checked once it
/// has pushed.
/// </summary>
public class Load02 : MonoBehaviour
{
    public bool isChecked;
}
