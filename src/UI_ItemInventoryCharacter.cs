using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A shop list entry holding one character's table row and icon; the shop's cells (UI_ItemRope) show
/// its icon and hand the entry back to the shop when tapped.
/// </summary>
public class UI_ItemInventoryCharacter : MonoBehaviour
{
    /// <summary>
    /// The shop this entry belongs to, set in the Inspector on the template.
    /// </summary>
    public UIPopup_Inventory popupManager;

    /// <summary>
    /// Sits on the entry's own object, so a cell can reach the entry from it.
    /// </summary>
    public Image icon;

    public Table_CharacterInfo characterInfo;

    public void Refresh(Table_CharacterInfo info, Sprite sprite)
    {
        characterInfo = info;
        icon.sprite = sprite;
    }
}
