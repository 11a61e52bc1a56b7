using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A shop list entry holding one rope's table row and icon; the shop's cells (UI_ItemRope) show
/// its icon and hand the entry back to the shop when tapped.
/// </summary>
public class UI_ItemInventoryRope : MonoBehaviour
{
    /// <summary>
    /// The shop this entry belongs to, set in the Inspector on the template.
    /// </summary>
    public UIPopup_Inventory popupManager;

    /// <summary>
    /// Sits on the entry's own object, so a cell can reach the entry from it.
    /// </summary>
    public Image icon;

    public Table_RopeInfo ropeInfo;

    public void Refresh(Table_RopeInfo info, Sprite sprite)
    {
        ropeInfo = info;
        icon.sprite = sprite;
    }
}
