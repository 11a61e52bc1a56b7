using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inventory popup listing collectible items and showing the selected one.
/// </summary>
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

	private List<UI_ItemStageStuff> itemList = null;
	/// <summary>
	/// Stuff, act and stage numbers of the selection all start at 0.
	/// </summary>
	private int currentSelectStuffNo = 0;   // number of current selected stuff
	private int currentSelectActNo = 0;     // number of current selected act
	private int currentSelectStageNo = 0;   // number of current selected stage
	/// <summary>
	/// Null until an item is selected.
	/// </summary>
	private UI_ItemStageStuff selectItem = null;    // item of current selected stuff
	private GameObject create3DInstance;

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

	private void OnDisable()
	{
	}

	#endregion

	#region Public Method

	public void InitList()
	{
	}

	public void Open()
	{
	}

	#endregion

	#region Private Method

	private void Sort()
	{
	}

	/// <summary>
	/// Comparison for sorting itemList; as written it returns 0 for every pair, so all items
	/// compare equal.
	/// </summary>
	private int SortList(UI_ItemStageStuff a, UI_ItemStageStuff b)
	{
		return 0;
	}

	#endregion

	#region Events

	/// <summary>
	/// Overrides the base close behaviour of UIPopup.
	/// </summary>
	public override void ClosePopup()
	{
	}

	public void OnSelectItem()
	{
	}

	public void OnGet()
	{
	}

	/// <summary>
	/// Receives UIMessage notifications; SelectStuffItem takes the same message type.
	/// </summary>
	private void OnMessage(UIMessage message)
	{
	}

	private void SelectStuffItem(UIMessage message)
	{
	}

	private void Create3DObject(int no)
	{
	}

	#endregion

}
