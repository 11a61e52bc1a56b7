using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main menu controller. Every object slot is filled in the Inspector and stays null if left empty.
/// </summary>
public class UILobby : MonoBehaviour
{
    [SerializeField] private GameObject startPlayButton;
    [SerializeField] private UIScrollViewStageProgress progressInfo;
    [SerializeField] private GameObject StuffNotify;
    [SerializeField] private GameObject characterIcon;
    [SerializeField] private GameObject buttonStuff;
    [SerializeField] private GameObject stuffIcon;

    [SerializeField] private GameObject buttonRemoveAds;

    [Header("===== Debug ====="), SerializeField] private GameObject debugUI;
    /// <summary>
    /// Both fields in this one declaration share the SerializeField attribute, so both appear in
    /// the Inspector.
    /// </summary>
    [SerializeField] private GameObject debugColor01Active, debugColor02Active;
    [SerializeField] private GameObject debugButtonPlayUIOff;
    [SerializeField] private GameObject debugButtonPlayUIOn;

    /// <summary>
    /// Private but serialized, so it can be set in the Inspector while staying hidden from other
    /// scripts.
    /// </summary>
    [SerializeField]
    private Text StageInfoText;

    /// <summary>
    /// These flags are not serialized, so each new instance starts with both false regardless of
    /// Inspector values.
    /// </summary>
    private bool stuffNotifyShow;
    private bool adsActive;

    void Awake()
    {
    }

    private void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void LoadInit()
    {
    }

    public void InitUI()
    {
    }

    public void SetProgressInfo()
    {
    }

    public void OnStartPlay()
    {
    }

    public void OnShowStageList()
    {
    }

    public void OnInventory()
    {
    }

    public void OnStuffInven()
    {
    }

    public void OnSetting()
    {
    }

    public void OnBuyRemoveAds()
    {
    }

    public void HideRemoveAds()
    {
    }

    public void ShowStuffNotify(bool show)
    {
    }

    private void ShowStuffNotify()
    {
    }

    public void CheckCharacterNotify()
    {
    }

    public void CheckStuffNotify()
    {
    }

    private void OnMessage(UIMessage message)
    {
    }

    public void OnPrevStage()
    {
    }

    public void OnNextStage()
    {
    }

    public void OnDebugOff()
    {
    }

    public void OnMediaionList()
    {
    }

    public void OnLionKitInfo()
    {
    }

    public void OnAdsActive()
    {
    }

    public void OnSetColor01()
    {
    }

    public void OnSetColor02()
    {
    }

    public void OnPlayUIHide()
    {
    }

    public void OnPlayUIShow()
    {
    }

    public void OnUnlockAll()
    {
    }

    public void OnShowFPS()
    {
    }

    public void SetStageInfo(int actNo, int stageNo)
    {
    }
}
