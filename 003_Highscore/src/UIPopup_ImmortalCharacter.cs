using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Offers a special character in exchange for watching a rewarded ad.
/// </summary>
public class UIPopup_ImmortalCharacter : UIPopup
{
    [SerializeField] private GameObject character;
    
    private System.Action<int> closeCallback;
    
    private int showAds;
    
    private void Awake()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
    
    public void Open(System.Action<int> finish)
    {
        this.closeCallback = finish;
    }
    
    public override void ClosePopup()
    {
        UIManager.Inst.popup.ClosePopup();
    }
    
    public void OnGetCharacterAds()
    {
        Core.AdsManager.Inst.ShowAOS_AdMobRewardVideo((adsResult) => {
            
            // Only a result of 1 grants the reward; every other result shows the warning and
            // leaves the popup open so the player can try again.
            if (adsResult == 1)
            {
                if (closeCallback != null)
                    closeCallback(2000);

                UIManager.Inst.popup.ClosePopup();
                
                return;
            }

            UIMessage warning0 = new UIMessage();
            warning0.ui = Core.UIManager.Inst.uiCommon.OpenWarning();
            warning0.message = StringManager.GetString("1091");
            // The warning stays up for 5 seconds.
            warning0.lifeTime = 5;
            Core.UIManager.Inst.AddUIMessage(warning0);
            
            return;
        });
    }
}
