/*
 * Offers a character in return for a rewarded ad. Open only stores a callback that takes an int.
 * OnGetCharacterAds shows the ad: a result of 1 passes 2000 to the callback and closes every open
 * popup, and any other result shows the ad-failure notice and leaves this popup open.
 */
using UnityEngine;
using UnityEngine.UI;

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
        UIManager.Instance.GetPopupManager.ClosePopup();
    }
    
    public void OnGetCharacterAds()
    {
        AppLovinManager.Instance.ShowRewardAd(AdsType.RV_GetImmortal, (adsResult) => {
            
            if (adsResult == 1)
            {
                if (closeCallback != null)
                    closeCallback(2000);

                UIManager.Instance.GetPopupManager.ClosePopup();
                
                return;
            }

            UIManager.Instance.GetGlobalUI.ShowAdsFail();
            
            return;
        });
    }
}
