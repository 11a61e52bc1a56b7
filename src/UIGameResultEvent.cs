/*
 * Relays button events to the UIGameResult set by SetGameResultBase, which UIGameResult calls in
 * its Awake, before any event arrives.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 보상 다중화(2배) 및 보상 획득
/// </summary>
public class UIGameResultEvent : MonoBehaviour
{
	private UIGameResult result;

	public void SetGameResultBase(UIGameResult result)
	{
		this.result = result;
	}
	
	public void StartRewardGauge()
	{
		result.StartRewardGauge();
	}

	public void GoldMultiplier(int x)
	{
		// 1 claims the plain gold reward; 2 shows an ad and doubles it.
		result.OnGetGoldReward(x);
	}
}
