/*
 * Lists every stage stuff item from the stuff table as cells cloned from a hidden template, sorted
 * so owned ones come first, and shows the selected one's name, lock state, price and 3D model.
 * Selection arrives as a SelectStuff message handled by OnMessage, which Awake registers;
 * SelectStuffItem looks the cell up by stuff number and fills the detail panel. OnGet buys the
 * selected stuff with gold when it has a gold price, otherwise through a reward ad, and GetStuff
 * then records and saves it. The model is destroyed on close and on disable.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPopup_StuffInventory : UIPopup
{

	#region Variables (Serialized)

#pragma warning disable 0649
	[SerializeField] private GameObject itemListPart;
	[SerializeField] private GameObject itemBase;
	[SerializeField] private GameObject stuffItem;
	[SerializeField] private Text text_selectName;
	[SerializeField] private GameObject selectItemPos;
	[SerializeField] private GameObject locked;
	[SerializeField] private GameObject unlock;
	[SerializeField] private GameObject button_Get;
	[SerializeField] private Text text_Price;
#pragma warning restore 0649


	#endregion

	#region Variables

	/// <summary>
	/// Created on the first InitList and reused afterwards; every rebuild destroys the old cells
	/// first.
	/// </summary>
	private List<UI_ItemStageStuff> itemList = null;
	private int currentSelectStuffNo = 0;   // number of current selected stuff
	private int currentSelectActNo = 0;     // number of current selected act
	private int currentSelectStageNo = 0;   // number of current selected stage
	private UI_ItemStageStuff selectItem = null;    // item of current selected stuff
	private GameObject create3DInstance;

	#endregion

	#region MonoBehaviour

	private void Awake()
	{
		stuffItem.SetActive(false);
		UIMessageProcess.Instance.AddListener(OnMessage);
	}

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
	}

	#endregion

	#region Public Method

	public void InitList()
	{
		if (itemList == null)
			itemList = new List<UI_ItemStageStuff>();
		foreach (UI_ItemStageStuff cell in itemList)
			Destroy(cell.gameObject);
		itemList.Clear();

		for (int no = 0; no < TableManager.Instance.GetStuffInvenCount(); no++)
		{
			Table_StuffInvenInfo info = TableManager.Instance.GetStuffInvenInfo(no);
			// One cell per entry in each table row's items, so rows with 3 and 2 items give 5
			// cells.
			for (int i = 0; i < info.items.Count; i++)
			{
				UI_ItemStageStuff cell = Instantiate(stuffItem, itemBase.transform).GetComponent<UI_ItemStageStuff>();
				cell.gameObject.SetActive(true);
				cell.Set(info, i);
				itemList.Add(cell);
			}
		}
		Sort();
	}

	public void Open()
	{
		InitList();
		if (itemList.Count > 0)
			itemList[0].OnSelectItem();
	}

	public override void ShowPopup()
	{
		Open();
	}

	#endregion

	#region Private Method

	private void GetStuff()
	{
		UserDataManager.Instance.AddStageStuff(selectItem.stuffNo);
		UserDataManager.Instance.Save();
		// The list is not re-sorted here, so a newly owned cell keeps its place until the next
		// InitList.
		selectItem.Refresh();
		selectItem.OnSelectItem();
	}

	private void Sort()
	{
		itemList.Sort(SortList);
		for (int i = 0; i < itemList.Count; i++)
			itemList[i].transform.SetSiblingIndex(i);
	}

	/// <summary>
	/// Comparison for sorting itemList: owned stuff first, then by act, then by number.
	/// </summary>
	private int SortList(UI_ItemStageStuff a, UI_ItemStageStuff b)
	{
		if (a.owned != b.owned)
			return a.owned ? -1 : 1;
		if (a.info.actNo != b.info.actNo)
			return a.info.actNo.CompareTo(b.info.actNo);
		return a.stuffNo.CompareTo(b.stuffNo);
	}

	#endregion

	#region Events

	public override void ClosePopup()
	{
		if (create3DInstance != null)
			Destroy(create3DInstance);
		base.ClosePopup();
	}

	public void OnSelectItem()
	{
		if (selectItem != null)
			selectItem.OnSelectItem();
	}

	public void OnGet()
	{
		// Nothing happens with no selection or an owned item, so an already owned stuff cannot be
		// paid for twice.
		if (selectItem == null || selectItem.owned)
			return;

		Table_StuffInvenInfo info = selectItem.info;
		// A stuff with a gold price is bought with gold; one without is got by watching an ad.
		if (info.rewardGold > 0)
		{
			if (UserDataManager.Instance.Gold < info.rewardGold)
			{
				UIManager.Instance.GetGlobalUI.ShowNotEnoughGold();
				return;
			}
			UserDataManager.Instance.UseGold(info.rewardGold);
			// The gold display is updated here, before GetStuff, since GetStuff itself does not
			// touch it.
			UIManager.Instance.GetGlobalUI.SetGoldAmount(UserDataManager.Instance.Gold);
			GetStuff();
		}
		else
		{
			AppLovinManager.Instance.ShowRewardAd(AdsType.RV_GetStuff, (result) =>
			{
				if (result == 1)
					GetStuff();
				else
					UIManager.Instance.GetGlobalUI.ShowAdsFail();
			});
		}
	}

	private void OnMessage(UIMessage message)
	{
		if (message.messageID == UIMessageDefine.SelectStuff)
			SelectStuffItem(message);
	}

	private void SelectStuffItem(UIMessage message)
	{
		currentSelectStuffNo = message.param1;
		currentSelectActNo = message.param2;
		currentSelectStageNo = message.param3;
		selectItem = itemList.Find(cell => cell.stuffNo == currentSelectStuffNo);

		text_selectName.text = selectItem.info.name;
		locked.SetActive(!selectItem.owned);
		unlock.SetActive(selectItem.owned);
		button_Get.SetActive(!selectItem.owned);
		// A price of zero or less shows AD, matching the ad path in OnGet.
		text_Price.text = selectItem.info.rewardGold > 0 ? selectItem.info.rewardGold.ToString() : "AD";
		Create3DObject(currentSelectStuffNo);
	}

	private void Create3DObject(int no)
	{
		if (create3DInstance != null)
			Destroy(create3DInstance);

		GameObject prefab = CharacterResourceInfo.Instance.GetStuff(no);
		if (prefab != null)
			create3DInstance = Instantiate(prefab, selectItemPos.transform);
	}

	#endregion

}
