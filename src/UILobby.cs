/*
 * Drives the main menu: it reads the saved stage and reward progress to fill the stage label,
 * progress bar and notice badges, and turns button presses into popup openings, stage start, and a
 * remove-ads purchase. Awake subscribes to UI messages so the debug panel follows the enable and
 * disable messages shared with the global UI. LoadInit hides the debug panel and, if removal was
 * already bought, the remove-ads button; InitUI refreshes the stage-dependent parts and runs again
 * whenever the debug stage buttons change the saved stage.
 */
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
    /// <summary>
    /// Tracks whether the debug toggle last showed the banner ad; because it starts false, the
    /// first press shows the banner.
    /// </summary>
    private bool adsActive;
    /// <summary>
    /// Read every OnGUI call to decide whether the frame rate label is drawn.
    /// </summary>
    private bool showFPS;

    void Awake()
    {
        UIMessageProcess.Instance.AddListener(OnMessage);
    }

    private void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Only a saved remove-ads state of exactly 1 hides the button; the debug panel is hidden here
    /// and comes back only through an EnableDebugUI message.
    /// </summary>
    public void LoadInit()
    {
        if (UserDataManager.Instance.GetRemoveAdsState() == 1)
            HideRemoveAds();
        debugUI.SetActive(false);
    }

    /// <summary>
    /// The act number is derived from the saved stage, so the label, progress bar and both badges
    /// all reflect the same stage.
    /// </summary>
    public void InitUI()
    {
        int stageNo = UserDataManager.Instance.PlayStage;
        SetStageInfo(StageManager.Instance.GetActNoByStageNo(stageNo), stageNo);
        SetProgressInfo();
        CheckCharacterNotify();
        CheckStuffNotify();
    }

    public void SetProgressInfo()
    {
        Table_StageRewardInfo reward = TableManager.Instance.GetStageRewardInfo(UserDataManager.Instance.GetStageRewardIndex);
        // With no reward row for the current index, the bar gets a total of 0.
        progressInfo.SetProgress(UserDataManager.Instance.GetStageRewardStep, reward != null ? reward.stageProgressCount : 0);
    }

    public void OnStartPlay()
    {
        SoundManager.Instance.PlayButton();
        // The lobby hides itself before the stage starts, so it has to be re-enabled elsewhere to
        // return.
        gameObject.SetActive(false);
        StageManager.Instance.PlayStage();
    }

    public void OnShowStageList()
    {
        SoundManager.Instance.PlayButton();
        UIManager.Instance.GetPopupManager.OpenPopup_SelectStage();
    }

    public void OnInventory()
    {
        SoundManager.Instance.PlayButton();
        UIManager.Instance.GetPopupManager.OpenPopup_Inventory();
    }

    public void OnStuffInven()
    {
        SoundManager.Instance.PlayButton();
        // Clears the badge when the stuff inventory opens, so it stays off until CheckStuffNotify
        // sets it again.
        ShowStuffNotify(false);
        UIManager.Instance.GetPopupManager.OpenPopup_StuffInventory();
    }

    public void OnSetting()
    {
        SoundManager.Instance.PlayButton();
        UIManager.Instance.GetPopupManager.OpenPopup_Setting();
    }

    public void OnBuyRemoveAds()
    {
        SoundManager.Instance.PlayButton();
        UnityInApp.InAppManager.Instance.BuyRemoveAds((result, message) =>
        {
            // Only result 3 counts as success; the removal is saved before the button and banner
            // are hidden, and any other result shows the purchase-failed notice.
            if (result == 3)
            {
                UserDataManager.Instance.SetRemoveAdsState();
                UserDataManager.Instance.SaveEtcInfo();
                HideRemoveAds();
                AppLovinManager.Instance.HIdeBannerAd();
                UIManager.Instance.GetGlobalUI.ShowBuyComplete();
            }
            else
                UIManager.Instance.GetGlobalUI.ShowBuyFail();
        });
    }

    public void HideRemoveAds()
    {
        buttonRemoveAds.SetActive(false);
    }

    public void ShowStuffNotify(bool show)
    {
        stuffNotifyShow = show;
        ShowStuffNotify();
    }

    /// <summary>
    /// Applies the stored flag, so the badge always matches stuffNotifyShow after the public
    /// overload runs.
    /// </summary>
    private void ShowStuffNotify()
    {
        StuffNotify.SetActive(stuffNotifyShow);
    }

    public void CheckCharacterNotify()
    {
        characterIcon.SetActive(UserDataManager.Instance.IsCharacterRopeNotify());
    }

    public void CheckStuffNotify()
    {
        // Example: if the stuff feature starts at act 2, a stage in act 1 hides the button, icon
        // and badge, while act 2 or later shows them and turns the badge on only if a stuff notice
        // is pending.
        bool unlocked = StageManager.Instance.GetActNoByStageNo(UserDataManager.Instance.PlayStage) >= TableManager.Instance.GetStuffStartActNo();
        buttonStuff.SetActive(unlocked);
        stuffIcon.SetActive(unlocked);
        ShowStuffNotify(unlocked && UserDataManager.Instance.IsStuffNotify());
    }

    /// <summary>
    /// Any other message ID is ignored.
    /// </summary>
    private void OnMessage(UIMessage message)
    {
        if (message.messageID == UIMessageDefine.EnableDebugUI || message.messageID == UIMessageDefine.DisableDebugUI)
            debugUI.SetActive(message.messageID == UIMessageDefine.EnableDebugUI);
    }

    public void OnPrevStage()
    {
        // Clamped at 1, so pressing this on stage 1 saves stage 1 again.
        UserDataManager.Instance.SaveStage(Mathf.Max(1, UserDataManager.Instance.PlayStage - 1));
        InitUI();
    }

    public void OnNextStage()
    {
        // Clamped at the stage count; with 50 stages, pressing this on stage 50 keeps stage 50.
        UserDataManager.Instance.SaveStage(Mathf.Min(StageManager.Instance.GetStageCount(), UserDataManager.Instance.PlayStage + 1));
        InitUI();
    }

    public void OnDebugOff()
    {
        // Broadcasting the message lets every listener, this lobby included, hide its debug panel
        // through its own handler.
        UIMessageProcess.Instance.ProcessMessage(new UIMessage { messageID = UIMessageDefine.DisableDebugUI });
    }

    public void OnMediaionList()
    {
        MaxSdk.ShowMediationDebugger();
    }

    public void OnLionKitInfo()
    {
        LionStudios.Runtime.Debugging.LionLogger.Show();
    }

    public void OnAdsActive()
    {
        adsActive = !adsActive;
        if (adsActive)
            AppLovinManager.Instance.ShowBannerAd();
        else
            AppLovinManager.Instance.HIdeBannerAd();
    }

    public void OnSetColor01()
    {
        SetColor(0);
    }

    public void OnSetColor02()
    {
        SetColor(1);
    }

    public void OnPlayUIHide()
    {
        SetPlayUIHide(true);
    }

    public void OnPlayUIShow()
    {
        SetPlayUIHide(false);
    }

    public void OnUnlockAll()
    {
        UserDataManager.Instance.GetAllCharacter();
        UserDataManager.Instance.Save();
    }

    public void OnShowFPS()
    {
        showFPS = !showFPS;
    }

    public void SetStageInfo(int actNo, int stageNo)
    {
        StageInfoText.text = string.Format("ACT {0} - STAGE {1}", actNo, stageNo);
    }

    private void SetColor(int index)
    {
        StageManager.Instance.SetColorIndex(index);
        // Recoloring runs only when a stage is loaded; otherwise only the stored index changes.
        if (StageManager.Instance.GetCurrentStage() != null)
            StageManager.Instance.ChangeStageColor();
        // Exactly one of the two markers is active, showing which color index is set.
        debugColor01Active.SetActive(index == 0);
        debugColor02Active.SetActive(index == 1);
    }

    private void SetPlayUIHide(bool hide)
    {
        UIManager.Instance.SetHidePlayUI(hide);
        // The two buttons swap, so only the one that reverses the current state is visible.
        debugButtonPlayUIOff.SetActive(!hide);
        debugButtonPlayUIOn.SetActive(hide);
    }

    private void OnGUI()
    {
        // Uses unscaled time so time scaling does not skew it; a delta of 0.02 s shows FPS 50, and
        // the 0.0001 floor keeps a zero delta from dividing by zero.
        if (showFPS)
            GUILayout.Label("FPS " + Mathf.RoundToInt(1f / Mathf.Max(Time.unscaledDeltaTime, 0.0001f)));
    }
}
