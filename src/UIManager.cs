/*
 * Acts as the hub that holds the scene's UI screens and exposes them through read-only getters. On
 * Start it shows the loading cover, then loads saved user data and game tables, initializes sound,
 * stages, effects, in-app purchase, consent, analytics and ads, and only after that initializes
 * each screen. It also keeps a flag that decides whether the play screen appears at StartPlay, and
 * a held-item panel whose sprite SetStuffInfo picks and GetStuff passes on.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviourSingleton<UIManager>
{
    [SerializeField]
    private CanvasScaler canvasScale;
    [SerializeField]
    private Camera camera;

    [SerializeField]
    private UILobby LobbyUI;
    [SerializeField]
    private UIPlay PlayUI;
    [SerializeField]
    private UIGlobal GlobalUI;
    [SerializeField]
    private UIPopupManager PopupManager;

    [SerializeField]
    private UICharacter uiCharacter;

    [SerializeField]
    private GameObject stuffInfo;
    [SerializeField]
    private Image stuffImage;
    [SerializeField]
    private GameObject stuffGet;

    /// <summary>
    /// Read only by StartPlay. It is false by default, so the play screen is shown unless
    /// SetHidePlayUI(true) ran first.
    /// </summary>
    private bool hidePlayUI;

    public Camera GetCamera { get { return camera; } }
    public UILobby GetLobbyUI { get { return LobbyUI; } }
    public UIPlay GetPlayUI { get { return PlayUI; } }
    public UIGlobal GetGlobalUI { get { return GlobalUI; } }
    public UIPopupManager GetPopupManager { get { return PopupManager; } }
    public UICharacter GetUICharacter { get { return uiCharacter; } }

    /// <summary>
    /// The boot: the loading cover, the managers, the screens, then the lobby music, which hides
    /// the cover.
    /// </summary>
    private void Start()
    {
        ShowInitLoading();
        LoadInit();
        InitUI();
        LobbyUI.LoadInit();
        PopupManager.LoadInit();
    }

    private void Update()
    {
    }

    /// <summary>
    /// Gives the canvas scaler's design resolution, not the device's current screen size.
    /// </summary>
    public Vector2 GetResoltuion()
    {
        return canvasScale.referenceResolution;
    }

    public void ShowInitLoading()
    {
        PopupManager.ShowInitLoading();
    }

    public void LoadInit()
    {
        UserDataManager.Instance.Load();
        TableManager.Instance.LoadGameTable(null);
        SoundManager.Instance.Init();
        // Must follow the user data load above, because the stored sound state becomes the global
        // listener volume.
        AudioListener.volume = UserDataManager.Instance.GetSoundState();
        StageManager.Instance.Init();
        EffectManager.Instance.InitEffect();
        UnityInApp.InAppManager.Instance.Init();
        LionStudios.GDPR.BribeNor.Initialize(LionStudios.GDPR.UserStatus.Applies);
        // Runs after the consent call above, since it reads the consent flag set there.
        Highscore.Analytics.Instance.Initialize(LionStudios.GDPR.BribeNor.AnalyticsConsentGranted, null);
        AppLovinManager.Instance.InitializeAds(null);

    }

    public void InitUI()
    {
        LobbyUI.InitUI();
        PlayUI.InitUI();
        GlobalUI.InitUI();
        uiCharacter.Init();
    }

    
    public void StartPlay()
    {
        PlayUI.StartPlay();
        PlayUI.gameObject.SetActive(!hidePlayUI);
        // Stops every coroutine running on the lobby component, so none of its timed work
        // continues during play.
        LobbyUI.StopAllCoroutines();
    }
    public void SetStuffInfo(int no)
    {
        // Zero means no item: the image is hidden and its sprite is left as it was.
        stuffImage.gameObject.SetActive(no != 0);
        if (no != 0)
            stuffImage.sprite = CharacterResourceInfo.Instance.GetStuffImage(no);

    }
    public void ShowStuffInfo(bool show)
    {
        stuffInfo.SetActive(show);
    }
    public void GetStuff()
    {
        // Hands over whatever sprite SetStuffInfo last assigned.
        GlobalUI.GetProduct(stuffGet, stuffImage.sprite);
    }
    public void SetHidePlayUI(bool enable)
    {
        hidePlayUI = enable;
    }
}
