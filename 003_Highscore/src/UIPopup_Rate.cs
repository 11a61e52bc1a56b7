using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popup asking the player to rate the game, with a rating step and a thanks step.
/// </summary>
public class UIPopup_Rate : UIPopup
{

	#region Variables (Serialized)

#pragma warning disable 0649
	[SerializeField] private List<GameObject> rates;
	[SerializeField] private GameObject btn_Rate;
	[SerializeField] private GameObject btn_Rate_Dis;
	[SerializeField] private GameObject rate;
	[SerializeField] private GameObject thanks;
#pragma warning restore 0649

	#endregion

	#region Variables

	/// <summary>
	/// Starts at 0, meaning no rating chosen yet.
	/// </summary>
	private int rateCount = 0;
	#endregion

	#region Public Method

	public void Open()
	{
	}

	#endregion

	#region Events

	/// <summary>
	/// The rate parameter hides the rate field inside this method.
	/// </summary>
	public void OnRate(int rate)
	{
	}

	public void OnRateComplete()
	{
	}

	/// <summary>
	/// Overrides the base close behaviour of UIPopup.
	/// </summary>
	public override void ClosePopup()
	{
	}

	#endregion

}
