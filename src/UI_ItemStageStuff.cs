using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One cell of the stuff inventory: one stuff of an act's set. A tap selects it through a
/// SelectStuff message.
/// </summary>
public class UI_ItemStageStuff : MonoBehaviour
{
    [SerializeField] private Image icon;
    [SerializeField] private GameObject lockIcon;

    public Table_StuffInvenInfo info;
    public int stuffNo;
    public int stageNo;
    public bool owned;

    /// <summary>
    /// index picks the stuff within the set, and the stage it is found in.
    /// </summary>
    public void Set(Table_StuffInvenInfo stuffInfo, int index)
    {
        info = stuffInfo;
        stuffNo = info.items[index];
        stageNo = info.stageNo[index];
        Refresh();
    }

    public void Refresh()
    {
        owned = UserDataManager.Instance.IsStageStuff(stuffNo);
        name = "UI_ItemStageStuff" + stuffNo;
        icon.sprite = CharacterResourceInfo.Instance.GetStuffImage(stuffNo);
        lockIcon.SetActive(!owned);
    }

    public void OnSelectItem()
    {
        UIMessageProcess.Instance.ProcessMessage(new UIMessage
        {
            messageID = UIMessageDefine.SelectStuff,
            param1 = stuffNo,
            param2 = info.actNo,
            param3 = stageNo,
        });
    }
}
