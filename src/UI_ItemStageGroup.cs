/*
 * Builds one row of the stage list. Init labels the row and hides the template stage button, then
 * each AddStage call clones that template under the same parent, with a listener bound to its
 * stage number. A tap closes the popup, hides the lobby and loads that stage, passing whether this
 * row is the ads row.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the stage list: an act (or the ads stages) with a button per stage.
/// </summary>
public class UI_ItemStageGroup : MonoBehaviour
{
    [SerializeField] private Text text_Act;
    [SerializeField] private Button stageButton;

    private bool adsStage;

    public void Init(int actNo, bool ads)
    {
        adsStage = ads;
        name = "UI_ItemStageGroup" + (ads ? "_ADS" : "_" + actNo);
        text_Act.text = ads ? "ADS" : "ACT " + actNo;
        stageButton.gameObject.SetActive(false);
    }

    public void AddStage(int stageNo)
    {
        Button button = Instantiate(stageButton, stageButton.transform.parent);
        button.gameObject.SetActive(true);
        button.GetComponentInChildren<Text>().text = stageNo.ToString();
        // The lambda captures this call's stageNo, so each clone loads its own stage.
        button.onClick.AddListener(() => OnSelectStage(stageNo));
    }

    public void OnSelectStage(int stageNo)
    {
        SoundManager.Instance.PlayButton();
        UIManager.Instance.GetPopupManager.ClosePopup();
        UIManager.Instance.GetLobbyUI.gameObject.SetActive(false);
        StageManager.Instance.LoadStage(stageNo, true, adsStage);
    }
}
