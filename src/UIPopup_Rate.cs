/*
 * Runs a star-rating popup: Open clears the stars and shows the disabled submit button, OnRate
 * lights stars up to the chosen count and enables submit, and OnRateComplete swaps to the thanks
 * view and saves a review state of 2. Closing before the thanks view shows raises the saved review
 * state by one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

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

	private int rateCount = 0;
	#endregion

	#region Public Method

	public void Open()
	{
		rateCount = 0;
		for (int i = 0; i < rates.Count; i++)
			rates[i].SetActive(false);
		btn_Rate.SetActive(false);
		btn_Rate_Dis.SetActive(true);
		rate.SetActive(true);
		thanks.SetActive(false);
	}

	#endregion

	#region Events

	public void OnRate(int rate)
	{
		rateCount = rate;
		for (int i = 0; i < rates.Count; i++)
			rates[i].SetActive(i < rate);
		btn_Rate.SetActive(true);
		btn_Rate_Dis.SetActive(false);
	}

	public void OnRateComplete()
	{
		// Only a high rating (4 or 5 stars) is sent on to the store page.
		if (rateCount >= 4)
			Application.OpenURL("market://details?id=" + Application.identifier);
		rate.SetActive(false);
		thanks.SetActive(true);
		UserDataManager.Instance.SetReviewState(2);
		UserDataManager.Instance.SaveEtcInfo();
	}

	public override void ClosePopup()
	{
		// A dismissal without a rating counts one more prompt.
		if (!thanks.activeSelf)
		{
			UserDataManager.Instance.SetReviewState(UserDataManager.Instance.GetReviewState() + 1);
			UserDataManager.Instance.SaveEtcInfo();
		}
		base.ClosePopup();
	}

	#endregion

}
