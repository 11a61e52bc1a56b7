/*
 * Runs the game's persistent UI: a gold counter with its icon, a debug panel, and a set of
 * short-lived notice objects. InitUI shows the gold display with the player's current gold and
 * hides every notice and the debug panel. Each public Show method passes one notice to ShowNotify,
 * which turns it on and schedules it off. The debug panel changes only through enable or disable
 * messages from UIMessageProcess, whose listener is registered in Awake.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIGlobal : MonoBehaviour
{

#region Variables

    [Header("=== Gold / Notify ==="), SerializeField] private GameObject goldUI;
    [SerializeField] private Text text_GoldAmount;
    [SerializeField] public GameObject goldIcon;
    [SerializeField] private GameObject goldNotEnough;

    [SerializeField] private GameObject notifyAdsFail;
    [SerializeField] private GameObject notifyInternetFail;
    [SerializeField] private GameObject notifyNotEnoughGold;

    [SerializeField] private GameObject notifyRestoreComplete;
    [SerializeField] private GameObject notifyRestoreFail;
    [SerializeField] private GameObject notifyPurchaseComplete;
    [SerializeField] private GameObject notifyPurchaseFail;
	
    [Header("=== Debug ==="), SerializeField] private GameObject debugUI;

    /// <summary>
    /// Seconds a notice stays visible before ShowNotify's delayed call hides it.
    /// </summary>
    private const float notifyTime = 1.5f;

#endregion

#region MonoBehaviour
    private void Awake()
    {
        UIMessageProcess.Instance.AddListener(OnMessage);
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
#endregion

    public void InitUI()
    {
        ShowGoldUI(true);
        SetGoldAmount(UserDataManager.Instance.Gold);
        // Hides all eight notices so none shows at start; a null entry in this array would throw
        // here.
        foreach (GameObject notify in new[] { goldNotEnough, notifyAdsFail, notifyInternetFail, notifyNotEnoughGold,
            notifyRestoreComplete, notifyRestoreFail, notifyPurchaseComplete, notifyPurchaseFail })
            notify.SetActive(false);
        debugUI.SetActive(false);
    }

    /// <summary>
    /// The got-item effect: target shows the sprite for a while.
    /// </summary>
    public void GetProduct(GameObject target, Sprite sprite)
    {
        // Passing true lets the search include inactive objects, since notice targets sit hidden
        // until ShowNotify activates them.
        target.GetComponentInChildren<Image>(true).sprite = sprite;
        ShowNotify(target);
    }

    //** gold
    public void ShowGoldUI(bool show)
    {
        goldUI.SetActive(show);
    }

    public void SetGoldAmount(int amount)
    {
        text_GoldAmount.text = amount.ToString();
    }

    public Vector3 GetGoldIconPos()
    {
        return goldIcon.transform.position;
    }
    //** gold

    public void ShowGoldNotEnough()
    {
        ShowNotify(goldNotEnough);
    }

    public void ShowAdsFail()
    {
        ShowNotify(notifyAdsFail);
    }

    public void ShowInternetFail()
    {
        ShowNotify(notifyInternetFail);
    }

    /// <summary>
    /// Shows notifyNotEnoughGold, a different object from the goldNotEnough notice used by
    /// ShowGoldNotEnough.
    /// </summary>
    public void ShowNotEnoughGold()
    {
        ShowNotify(notifyNotEnoughGold);
    }

    public void ShowRestoreComplete()
    {
        ShowNotify(notifyRestoreComplete);
    }

    public void ShowRestoreFail()
    {
        ShowNotify(notifyRestoreFail);
    }

    public void ShowBuyComplete()
    {
        ShowNotify(notifyPurchaseComplete);
    }

    public void ShowBuyFail()
    {
        ShowNotify(notifyPurchaseFail);
    }

    private void OnMessage(UIMessage message)
    {
        // One check covers both IDs: enable sets the panel active, disable sets it inactive, and
        // any other message is ignored.
        if (message.messageID == UIMessageDefine.EnableDebugUI || message.messageID == UIMessageDefine.DisableDebugUI)
            debugUI.SetActive(message.messageID == UIMessageDefine.EnableDebugUI);
    }

    /// <summary>
    /// Shows a notice and hides it after notifyTime seconds of game time.
    /// </summary>
    private void ShowNotify(GameObject notify)
    {
        notify.SetActive(true);
        this.ExecuteDelay(() => notify.SetActive(false), notifyTime);
    }
}
