using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Holds the shared coin display and the one-off notice panels. Each reference is assigned in the
/// Inspector and stays null if the slot is left empty.
/// </summary>
public class UIGlobal : MonoBehaviour
{

#region Variables

    /// <summary>
    /// Header only groups these fields in the Inspector. It has no effect at runtime.
    /// </summary>
    [Header("=== Gold / Notify ==="), SerializeField] private GameObject goldUI;
    [SerializeField] private Text text_GoldAmount;
    /// <summary>
    /// Public as well as serialized, so other scripts can reach the icon object directly.
    /// </summary>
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

#endregion

#region MonoBehaviour
    private void Awake()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
#endregion

    //** gold
    public void ShowGoldUI(bool show)
    {
    }

    public void SetGoldAmount(int amount)
    {
    }

    public Vector3 GetGoldIconPos()
    {
        return default(Vector3);
    }
    //** gold

    public void ShowGoldNotEnough()
    {
    }

    public void ShowAdsFail()
    {
    }

    public void ShowInternetFail()
    {
    }

    public void ShowNotEnoughGold()
    {
    }

    public void ShowRestoreComplete()
    {
    }

    public void ShowRestoreFail()
    {
    }

    public void ShowBuyComplete()
    {
    }

    public void ShowBuyFail()
    {
    }

    private void OnMessage(UIMessage message)
    {
    }
}
