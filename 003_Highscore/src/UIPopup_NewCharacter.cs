using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popup offering a new character, unlocked either for gold or by watching an ad.
/// </summary>
public class UIPopup_NewCharacter : UIPopup
{

	#region Variables (Serialized)

#pragma warning disable 0649
	[SerializeField] private Text text_Name;
	[SerializeField] private GameObject characterPos;
	[SerializeField] private Text text_Price;
	/// <summary>
	/// Serialized fields are assigned in the Inspector, so warning 0649 (field never assigned) is
	/// suppressed around them.
	/// </summary>
	[SerializeField] private GameObject[] grade;
#pragma warning restore 0649

	#endregion

	#region Variables

	private int characterNo;
	private GameObject create3DInstance;
	private Table_CharacterInfo tableInfo;
	/// <summary>
	/// Null until Open supplies a callback.
	/// </summary>
	private Action closeCallback = null;

	#endregion

	#region MonoBehaviour

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnDisable()
	{
	}

	#endregion

	#region Public Method

	/// <summary>
	/// characterNo and closeCallback are stored in the fields of the same names; closeCallback may
	/// be null.
	/// </summary>
	public void Open(int characterNo, Action closeCallback)
	{
	}

	#endregion

	#region Private Method

	private void Create3dCharacter(int no)
	{
	}

	#endregion

	#region Events

	public void OnNext()
	{
	}
	public void OnGetCharacterGold()
	{
	}
	public void OnGetCharacterAds()
	{
	}

	#endregion

}
