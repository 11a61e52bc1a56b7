/*
 * Shows a popup for one newly offered character: Open reads its table row, fills the name, price
 * and grade stars, and places its 3D model under characterPos. The player then pays gold or
 * watches a reward ad, and both paths meet in GetCharacter, which unlocks, saves, refreshes the
 * gold display and closes through OnNext. The model made here is destroyed on disable, when unused
 * assets are also unloaded.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIPopup_NewCharacter : UIPopup
{

	#region Variables (Serialized)

#pragma warning disable 0649
	[SerializeField] private Text text_Name;
	[SerializeField] private GameObject characterPos;
	[SerializeField] private Text text_Price;
	[SerializeField] private GameObject[] grade;
#pragma warning restore 0649

	#endregion

	#region Variables

	private int characterNo;
	private GameObject create3DInstance;
	private Table_CharacterInfo tableInfo;
	/// <summary>
	/// Set by Open and invoked by OnNext before the popup closes.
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
		if (create3DInstance != null)
			Destroy(create3DInstance);

		// Runs after the model is destroyed so the prefab loaded by Create3dCharacter can be
		// freed.
		Resources.UnloadUnusedAssets();
	}

	#endregion

	#region Public Method

	public void Open(int characterNo, Action closeCallback)
	{
		this.characterNo = characterNo;
		this.closeCallback = closeCallback;

		tableInfo = TableManager.Instance.GetCharacterInfo(characterNo);

		text_Name.text = StringManager.GetString(tableInfo.name);
		text_Price.text = string.Format(DEFINE.POINT_FORMAT, tableInfo.price);

		// One star a grade point, e.g. grade 2 lights the first two.
		for (int i = 0; i < grade.Length; i++)
			grade[i].SetActive(i < tableInfo.grade);

		Create3dCharacter(characterNo);
	}

	#endregion

	#region Private Method

	private void Create3dCharacter(int no)
	{
		if (create3DInstance != null)
			Destroy(create3DInstance);

		// The prefab path is built from the character number, so character 7 loads
		// Prefabs/Characters/7.
		create3DInstance = Instantiate(Resources.Load<GameObject>($"Prefabs/Characters/{no}"), characterPos.transform);
		create3DInstance.transform.localRotation = Quaternion.Euler(0, 180, 0);
	}

	/// <summary>
	/// Unlocks and saves the character, then closes as OnNext does.
	/// </summary>
	private void GetCharacter()
	{
		UserDataManager.Instance.AddCharacter(characterNo);
		UserDataManager.Instance.Save();
		UIManager.Instance.GetGlobalUI.SetGoldAmount(UserDataManager.Instance.Gold);

		OnNext();
	}

	#endregion

	#region Events

	public void OnNext()
	{
		if (closeCallback != null)
			closeCallback();

		UIManager.Instance.GetPopupManager.ClosePopup();
	}
	public void OnGetCharacterGold()
	{
		// Only a strictly lower balance is refused: with 100 gold and a price of 100 the purchase
		// goes through, leaving 0.
		if (UserDataManager.Instance.Gold < tableInfo.price)
		{
			UIManager.Instance.GetGlobalUI.ShowNotEnoughGold();
			return;
		}

		UserDataManager.Instance.UseGold(tableInfo.price);
		GetCharacter();
	}
	public void OnGetCharacterAds()
	{
		AppLovinManager.Instance.ShowRewardAd(AdsType.RV_SkinOpen, (result) =>
		{
			if (result == 1)
				GetCharacter();
			else
				UIManager.Instance.GetGlobalUI.ShowAdsFail();
		});
	}

	#endregion

}
