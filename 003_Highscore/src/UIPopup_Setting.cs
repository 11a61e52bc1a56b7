using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Settings popup for sound, vibration, purchase restore, privacy, social links and version text.
/// </summary>
public class UIPopup_Setting : UIPopup
{

	#region Variables (Serialized)

#pragma warning disable 0649
	[SerializeField] private GridLayoutGroup grid;

	/// <summary>
	/// Arrays of button objects, one per state of the sound and vibration toggles.
	/// </summary>
	[SerializeField] private GameObject[] button_Sound;
	[SerializeField] private GameObject[] button_Haptic;
	[SerializeField] private GameObject button_Restore;
	[SerializeField] private GameObject button_Privacy;
	[SerializeField] private GameObject textCheat;
	[SerializeField] private Text versionInfo;
	/// <summary>
	/// Link strings are set in the Inspector per build rather than in code.
	/// </summary>
	[SerializeField] private string url_Twitter;
	[SerializeField] private string url_Instagram;
	[SerializeField] private string url_Facebook;
	[SerializeField] private string url_Youtube;
	[SerializeField] private string url_Lion;
#pragma warning restore 0649

	#endregion

	#region Variables

	private float startTime = 0f;
	/// <summary>
	/// Two separate counters for the debug touch handlers; all start at 0.
	/// </summary>
	private int debugState = 0;
	private int debugState2 = 0;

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
	}

	#endregion

	#region Private Method

	private void ResizeGrid()
	{
	}

	#endregion

	#region Events

	public void OnSoundEnable()
	{
	}

	public void OnSoundDisable()
	{
	}

	public void OnHapticEnable()
	{
	}

	public void OnHapticDisable()
	{
	}

	public void OnShowPrivacy()
	{
	}

	/// <summary>
	/// OnDebugTouch, OnDebugTouch2 and OnDebugTouch3 share the debug counters cleared by
	/// ResetDebug.
	/// </summary>
	public void OnDebugTouch()
	{
	}

	public void OnDebugTouch2()
	{
	}
	public void OnDebugTouch3()
	{
	}

	private void ResetDebug()
	{
	}

	public void Twitter_OnClick()
	{
	}

	public void Instagram_OnClick()
	{
	}
	public void Facebook_OnClick()
	{
	}
	public void Youtube_OnClick()
	{
	}
	public void Lion_OnClick()
	{
	}

	/// <summary>
	/// All five social link handlers route through this one method.
	/// </summary>
	private void OpenUrl(string url)
	{
	}

	public void OnRestore()
	{
	}

	#endregion

}
