using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 보상 다중화(2배) 및 보상 획득, 게임 결과 표시 관련 기능
/// </summary>
public class UIGameResultRewardMultiplier : MonoBehaviour
{
	[SerializeField] private Text text_RewardAmount;
	[SerializeField] private GameObject iconAds;
	[SerializeField] private Animation arrow;
	/// <summary>
	/// The colour the amount flashes in when the multiplier changes.
	/// </summary>
	[SerializeField] private Color bonusColor = new Color(1f, 0.85f, 0f);

	/// <summary>
	/// Base gold before multiplying; SetMultiplier shows defaultAmount times x, e.g. 450 * 3 =
	/// "+1350".
	/// </summary>
	private int defaultAmount = 0;
	private UIGameResult  result;
	private int multiplyValue;
	private bool buttonLock = false;
	private bool getFinish = false;
	private bool requestAds = false;

	#region init
	private void Start()
	{
		
	}
	public void SetGameResultBase(UIGameResult result)
	{
		this.result = result;
	}
	public void InitInfo(int amount)
	{
		defaultAmount = amount;
		// A new result offers the doubled reward again.
		text_RewardAmount.text = "";
		iconAds.SetActive(true);
	}
	public void SetButtonLock(bool enable)
	{
		buttonLock = enable;
	}
	#endregion
	
	public void SetMultiplier(int x)
	{
		multiplyValue = x;
		text_RewardAmount.text = "+" + string.Format(DEFINE.POINT_FORMAT, (long)(defaultAmount * x));
		CommonUtils.StringUpdateEffect(text_RewardAmount, bonusColor, Color.white, 1.2f);
		
		arrow.gameObject.SetActive(true);
	}
	
	public void Stop()
	{
		// Kills the tweens targeted on the reward text, such as the update effect started in
		// SetMultiplier.
		DOTween.Kill(text_RewardAmount);
	}

	public void OnGetReward()
	{
		// Takes only the first tap; the lock stays on until SetButtonLock(false).
		if (buttonLock)
			return;

		buttonLock = true;

		if(result!=null)
			result.OnGetGoldReward(multiplyValue);
	}

	public void HideAdsImage()
	{
		// Called after a completed ad so the ad icon and arrow no longer prompt for it.
		getFinish = true;
		arrow.gameObject.SetActive(false);
		iconAds.SetActive(false);
	}
}
