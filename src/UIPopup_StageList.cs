/*
 * Builds the stage list once and switches it between two tabs. InitList clones the hidden item
 * template under itemBase: one group per act for the normal stages, and one group holding all ad
 * stages. Open builds the list only on the first call and then shows the normal tab. SelectTab
 * iterates both group lists, so InitList must run before any tab handler.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stage list popup with a normal tab and an ad tab.
/// </summary>
public class UIPopup_StageList : UIPopup
{

	#region Variables (Serialized)

#pragma warning disable 0649
	[SerializeField] private GameObject itemBase;
	[SerializeField] private GameObject item;
	/// <summary>
	/// Tab objects for each mode are kept as arrays, so switching tabs covers every object in the
	/// array.
	/// </summary>
	[SerializeField] private GameObject[] tabNormal;
	[SerializeField] private GameObject[] tabADS;
#pragma warning restore 0649

	#endregion

	#region Variables

	/// <summary>
	/// Both group lists start null and are separate per tab.
	/// </summary>
	private List<UI_ItemStageGroup> groupListNormal = null;
	private List<UI_ItemStageGroup> groupListADS = null;

	#endregion

	#region MonoBehaviour

	private void Start()
	{
	}

	private void Update()
	{
	}

	#endregion

	#region Public Method

	public void InitList()
	{
		groupListNormal = new List<UI_ItemStageGroup>();
		groupListADS = new List<UI_ItemStageGroup>();
		item.SetActive(false);

		Dictionary<int, UI_ItemStageGroup> acts = new Dictionary<int, UI_ItemStageGroup>();
		// Stages run from 1 to the count, and an act's group is created when its first stage is
		// met. For example, stages 1 to 3 in act 1 and stage 4 in act 2 give two groups, holding
		// 1, 2, 3 and 4.
		for (int stageNo = 1; stageNo <= StageManager.Instance.GetStageCount(); stageNo++)
		{
			int actNo = StageManager.Instance.GetActNoByStageNo(stageNo);
			if (!acts.ContainsKey(actNo))
			{
				acts[actNo] = CreateGroup(actNo, false);
				groupListNormal.Add(acts[actNo]);
			}
			acts[actNo].AddStage(stageNo);
		}

		// The single ad group uses act 0 and exists only when there are ad stages; with zero, the
		// list stays empty and the loop below never runs.
		if (StageManager.Instance.GetADSStageCount() > 0)
			groupListADS.Add(CreateGroup(0, true));
		for (int stageNo = 1; stageNo <= StageManager.Instance.GetADSStageCount(); stageNo++)
			groupListADS[0].AddStage(stageNo);
	}

	public void Open()
	{
		// Later opens reuse the groups built here.
		if (groupListNormal == null)
			InitList();
		OnSelectNormal();
	}

	public override void ShowPopup()
	{
		Open();
	}

	#endregion

	#region Private Method

	private UI_ItemStageGroup CreateGroup(int actNo, bool ads)
	{
		UI_ItemStageGroup group = Instantiate(item, itemBase.transform).GetComponent<UI_ItemStageGroup>();
		group.gameObject.SetActive(true);
		group.Init(actNo, ads);
		return group;
	}

	private void SelectTab(bool ads)
	{
		foreach (GameObject tab in tabNormal)
			tab.SetActive(!ads);
		foreach (GameObject tab in tabADS)
			tab.SetActive(ads);
		foreach (UI_ItemStageGroup group in groupListNormal)
			group.gameObject.SetActive(!ads);
		foreach (UI_ItemStageGroup group in groupListADS)
			group.gameObject.SetActive(ads);
	}

	#endregion

	#region Events

	public void OnSelectNormal()
	{
		SelectTab(false);
	}

	public void OnSelectADS()
	{
		SelectTab(true);
	}

	#endregion

}
