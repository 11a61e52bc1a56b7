using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Screen cover: covers, lets the caller get ready, uncovers once the caller says it is done,
/// then finishes.
/// </summary>
public class UIPopup_Transition : UIPopup
{

	#region Variables (Serialized)

#pragma warning disable 0649
	[SerializeField] private float coverTime = 0.3f;
#pragma warning restore 0649

	#endregion

	#region Public Method

	public void Show(Action<Action> ready, Action finish)
	{
		gameObject.SetActive(true);
		StartCoroutine(Transition(ready, finish));
	}

	#endregion

	#region Private Method

	private IEnumerator Transition(Action<Action> ready, Action finish)
	{
		bool done = false;

		yield return new WaitForSeconds(coverTime);
		ready(() => done = true);
		while (!done)
			yield return null;
		yield return new WaitForSeconds(coverTime);

		gameObject.SetActive(false);
		if (finish != null)
			finish();
	}

	#endregion

}
