using UnityEngine;

/// <summary>
/// The lobby's view of the selected character. MAX_GUIDE is the number of cuttable markers the
/// play screen keeps.
/// </summary>
public class UICharacter : MonoBehaviour
{
    public const int MAX_GUIDE = 10;

    [SerializeField] private Transform characterPos;

    public void Init()
    {
        Instantiate(CharacterResourceInfo.Instance.GetCharacter(UserDataManager.Instance.GetSelectCharacterNo), characterPos);
    }
}
