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
	}

	public void Open()
	{
	}

	#endregion

	#region Events

	public void OnSelectNormal()
	{
	}

	public void OnSelectADS()
	{
	}

	#endregion

}
