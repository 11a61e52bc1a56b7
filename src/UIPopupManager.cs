using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps a stack of open popups; only the newest is shown, and closing tears down the whole stack
/// rather than popping one entry.
/// </summary>
public class UIPopupManager : MonoBehaviour
{
    [SerializeField] private GameObject PopupBG;

    [SerializeField] private UIPopup_StageList Pop_StageList;
    [SerializeField] private UIPopup_Setting Pop_Setting;
    [SerializeField] private UIPopup_Inventory Pop_Inventory;
    [SerializeField] private UIPopup_StuffInventory Pop_StuffInventory;
    [SerializeField] private UIPopup_StuffNotify Pop_StuffNotify;
    [SerializeField] private UIPopup_GetCharacter Pop_GetCharacter;
    [SerializeField] private UIPopup_NewCharacter Pop_NewCharacter;
    [SerializeField] private UIPopup_ImmortalCharacter Pop_GetImmortalCharacter;
    [SerializeField] private UIPopup_Rate Pop_Rate;

    [SerializeField] private UIPopup_Transition Pop_Transition;

    [SerializeField] private GameObject Pop_InitLoading;
    [SerializeField] private GameObject Pop_Loading;

    /// <summary>
    /// Ordered oldest to newest; the last entry is the visible popup, so OpenPopup relies on Add
    /// putting the new popup at the end.
    /// </summary>
    private List<UIPopup> currentPopup;

    private Coroutine loadingCo;

    private void Awake()
    {
        currentPopup = new List<UIPopup>();
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

	#region LOBBY SCENE

    public void LoadInit()
    {

        SoundManager.Instance.PlayBGMSound(BGM_SOUND_TYPE.LOBBY);

        InitUI();
    }

    public void InitUI()
    {
        HideInitLoading();
    }

    public void ShowInitLoading()
    {
        Pop_InitLoading.SetActive(true);
    }

    public void HideInitLoading()
    {
        Pop_InitLoading.SetActive(false);
    }

	#endregion

    public void OpenPopup_Setting()
    {
        OpenPopup(Pop_Setting);
    }

    public void OpenPopup_SelectStage()
    {
        OpenPopup(Pop_StageList);
    }
    
    public void OpenPopup_Inventory()
    {
        OpenPopup(Pop_Inventory);
    }
    
    public void OpenPopup_StuffInventory()
    {
        OpenPopup(Pop_StuffInventory);
    }
    
    public void OpenPopup_NewCharacter(int characterNo, System.Action closeCallback)
    {
        Pop_NewCharacter.Open(characterNo, closeCallback);

        OpenPopup(Pop_NewCharacter);
    }
    
    public void OpenPopup_GetCharacter(int characterNo, System.Action closeCallback = null)
    {
        Pop_GetCharacter.Open(characterNo, closeCallback);
        
        OpenPopup(Pop_GetCharacter);
    }
    
    public void OpenPopup_GetImmortalCharacter(System.Action<int> finish)
    {
        Pop_GetImmortalCharacter.Open(finish);
        
        OpenPopup(Pop_GetImmortalCharacter);
    }
    
    public void OpenPopup_Rating()
    {
		// The rating popup is skipped once the review state is 2 or more: each dismissal adds 1
		// and a finished rating sets 2, so it appears at most twice and never after a rating.
		if(UserDataManager.Instance.GetReviewState() > 1) return;

        Pop_Rate.Open();
        
        OpenPopup(Pop_Rate);
    }
    
    public void OpenPopup_StuffNotify(int stuffNo)
    {
        // Tears down every open popup first, so the notice always opens alone; ClosePopup always
        // returns true, so the early return is never taken.
        if (!ClosePopup())
            return;

        Pop_StuffNotify.Open(stuffNo);
        
        OpenPopup(Pop_StuffNotify);
    }

    /// <summary>
    /// Callers that pass data call the popup's own Open before this, so its content is filled in
    /// before it becomes active and ShowPopup runs.
    /// </summary>
    private void OpenPopup(UIPopup popup)
    {
        currentPopup.Add(popup);

        if (Pop_InitLoading.activeSelf)
            Pop_InitLoading.SetActive(false);

        // Hides only the popup directly below the new one; anything deeper was already hidden when
        // that one opened.
        if( currentPopup.Count > 1 ) currentPopup[currentPopup.Count-2].gameObject.SetActive(false);
        
        // Activation comes before ShowPopup so any animation or coroutine it starts runs on an
        // active object.
        popup.gameObject.SetActive(true);
        popup.ShowPopup();
    }

    public bool ClosePopup(bool backButton = false)
    {
        if (currentPopup.Count <= 0)
            return true;

        // Hides the popups at once so input stops reaching them; ClosePopupAll then empties the
        // stack, so each popup stays in the scene to be opened again.
        foreach (var collectUINode in currentPopup)
        {
            if (collectUINode == null)
                continue;

            collectUINode.gameObject.SetActive(false);
        }
        
        ClosePopupAll();

        if (backButton)
        {
            // Find returns null when no object has this name, and the next line would then throw,
            // so the back-button path needs UI_ToplevelPopup in the scene.
            GameObject InGameUI = GameObject.Find("UI_ToplevelPopup");
            if (InGameUI.gameObject.transform.childCount > 0)
            {
                //inGameUI buttonevent call
                InGameUI.gameObject.transform.GetChild(0).SendMessage("OnClickButtonExit");
            }
        }
        return true;
    }
    
    /// <summary>
    /// The stack is emptied at once, so a popup opened right after (the stuff notice) stays open;
    /// the loading overlay then blocks input for 0.1 s. The coroutine handle is overwritten on
    /// each call, so overlapping calls each run their own wait.
    /// </summary>
    public void ClosePopupAll()
    {
        ShowLoadingUI(true);

        currentPopup.Clear();
        
        loadingCo = StartCoroutine(ShowWait(0.1f, ()=>
        {
            if (Pop_InitLoading.activeSelf)
                Pop_InitLoading.SetActive(false);
            
            ShowLoadingUI(false);
        }));
    }

    public void ShowTransition(System.Action<System.Action> ready, System.Action finish)
    {
        Pop_Transition.Show(ready, finish);
    }
    
    public void ShowLoadingUI(bool enable)
    {
        Pop_Loading.SetActive(enable);
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so with Time.timeScale at 0 the callback never runs and the
    /// loading overlay stays up.
    /// </summary>
    private IEnumerator ShowWait(float time, System.Action callback)
    {
        yield return new WaitForSeconds(time);
        callback();
    }
}
