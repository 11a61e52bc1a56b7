using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A cell of the shop's character or rope list: shows its entry's icon; a tap selects its item in the shop.
/// </summary>
public class UI_ItemRope : MonoBehaviour
{
    public UIPopup_Inventory uIPopupManager;

    private object item;

    /// <summary>
    /// icon is the list entry's image; its object holds the UI_ItemInventoryCharacter or
    /// UI_ItemInventoryRope that a tap hands to the shop.
    /// </summary>
    public void SetImage(Image icon, int no, int itemType)
    {
        GetComponent<Image>().sprite = icon.sprite;

        if (itemType == (int)Item_Value.Character)
            item = icon.GetComponent<UI_ItemInventoryCharacter>();
        else
            item = icon.GetComponent<UI_ItemInventoryRope>();
    }

    public void SetImage(Image icon, int no)
    {
        SetImage(icon, no, (int)Item_Value.Rope);
    }

    public void OnClick()
    {
        UIMessage message = new UIMessage();
        message.messageID = UIMessageDefine.SelectCharacter;
        message.ui = item;
        uIPopupManager.ProcessMessage(message);
    }
}
