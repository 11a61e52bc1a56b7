/*
 * Drives the settings popup: each time it is shown, Open reflects the saved sound and haptic
 * states on paired buttons, shows the version, shows the privacy button only when the consent
 * screen can be shown, hides the cheat label, resizes the button grid and clears the debug tap
 * counters. The sound and haptic handlers save the new state and update the buttons, and sound
 * also sets the global listener volume. Three hidden tap targets form a timed sequence that
 * enables the debug UI. Link buttons open configured addresses, and restore reports the purchase
 * manager's result.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPopup_Setting : UIPopup
{

	#region Variables (Serialized)

#pragma warning disable 0649
	[SerializeField] private GridLayoutGroup grid;

	[SerializeField] private GameObject[] button_Sound;
	[SerializeField] private GameObject[] button_Haptic;
	[SerializeField] private GameObject button_Restore;
	[SerializeField] private GameObject button_Privacy;
	[SerializeField] private GameObject textCheat;
	[SerializeField] private Text versionInfo;
	[SerializeField] private string url_Twitter;
	[SerializeField] private string url_Instagram;
	[SerializeField] private string url_Facebook;
	[SerializeField] private string url_Youtube;
	[SerializeField] private string url_Lion;
#pragma warning restore 0649

	#endregion

	#region Variables

	/// <summary>
	/// Start of the current debug tap window; ResetDebug clears only the counters, not this.
	/// </summary>
	private float startTime = 0f;
	private int debugState = 0;
	private int debugState2 = 0;
	/// <summary>
	/// The debug taps must all fall within this many seconds of the first one.
	/// </summary>
	private const float debugTime = 5f;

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

	#region Public Method

	public void Open()
	{
		SetButtons(button_Sound, UserDataManager.Instance.GetSoundState());
		SetButtons(button_Haptic, UserDataManager.Instance.GetVibState());
		versionInfo.text = "v" + Application.version;
		button_Privacy.SetActive(LionStudios.GDPR.BribeNor.CanShowGdpr);
		textCheat.SetActive(false);
		// Must follow the SetActive calls above, since ResizeGrid counts only children active at
		// that moment.
		ResizeGrid();
		ResetDebug();
	}

	public override void ShowPopup()
	{
		Open();
	}

	#endregion

	#region Private Method

	private void SetSound(int state)
	{
		UserDataManager.Instance.SetSoundState(state);
		UserDataManager.Instance.SaveEtcInfo();
		// The state doubles as the volume: 0 mutes, 1 is full volume.
		AudioListener.volume = state;
		SetButtons(button_Sound, state);
	}

	private void SetHaptic(int state)
	{
		UserDataManager.Instance.SetVibState(state);
		UserDataManager.Instance.SaveEtcInfo();
		SetButtons(button_Haptic, state);
	}

	/// <summary>
	/// Index 0 is the button shown while off, index 1 while on.
	/// </summary>
	private void SetButtons(GameObject[] buttons, int state)
	{
		for (int i = 0; i < buttons.Length; i++)
			buttons[i].SetActive(i == state);
	}

	private void ResizeGrid()
	{
		int count = 0;
		foreach (Transform child in grid.transform)
			if (child.gameObject.activeSelf)
				count++;

		RectTransform rect = grid.GetComponent<RectTransform>();
		// Ceiling division: 5 active buttons with 2 per row give (5 + 1) / 2 = 3 rows, and the
		// height becomes 3 times cell height plus vertical spacing.
		int rows = (count + grid.constraintCount - 1) / grid.constraintCount;
		rect.sizeDelta = new Vector2(rect.sizeDelta.x, rows * (grid.cellSize.y + grid.spacing.y));
	}

	#endregion

	#region Events

	public void OnSoundEnable()
	{
		SetSound(1);
	}

	public void OnSoundDisable()
	{
		SetSound(0);
	}

	public void OnHapticEnable()
	{
		SetHaptic(1);
	}

	public void OnHapticDisable()
	{
		SetHaptic(0);
	}

	public void OnShowPrivacy()
	{
		LionStudios.GDPR.BribeNor.Show();
	}

	public void OnDebugTouch()
	{
		// A tap more than five seconds after the window start clears the counters and opens a new
		// window at this tap.
		if (Time.realtimeSinceStartup - startTime > debugTime)
		{
			ResetDebug();
			startTime = Time.realtimeSinceStartup;
		}
		debugState++;
	}

	public void OnDebugTouch2()
	{
		if (debugState >= 3)
			debugState2++;
	}
	public void OnDebugTouch3()
	{
		// The debug UI needs at least three taps on the first target, then at least three on the
		// second, and this tap within five seconds of the window start; the counters are cleared
		// whether or not it succeeds.
		if (debugState >= 3 && debugState2 >= 3 && Time.realtimeSinceStartup - startTime <= debugTime)
		{
			textCheat.SetActive(true);
			UIMessageProcess.Instance.ProcessMessage(new UIMessage { messageID = UIMessageDefine.EnableDebugUI });
		}
		ResetDebug();
	}

	private void ResetDebug()
	{
		debugState = 0;
		debugState2 = 0;
	}

	public void Twitter_OnClick()
	{
		OpenUrl(url_Twitter);
	}

	public void Instagram_OnClick()
	{
		OpenUrl(url_Instagram);
	}
	public void Facebook_OnClick()
	{
		OpenUrl(url_Facebook);
	}
	public void Youtube_OnClick()
	{
		OpenUrl(url_Youtube);
	}
	public void Lion_OnClick()
	{
		OpenUrl(url_Lion);
	}

	private void OpenUrl(string url)
	{
		Application.OpenURL(url);
	}

	public void OnRestore()
	{
		UnityInApp.InAppManager.Instance.RestorePurchases((result) =>
		{
			if (result == 1)
				UIManager.Instance.GetGlobalUI.ShowRestoreComplete();
			else
				UIManager.Instance.GetGlobalUI.ShowRestoreFail();
		});
	}

	#endregion

}
