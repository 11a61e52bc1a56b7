using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 보상 다중화(2배) 및 보상 획득
/// </summary>
public class UIGameResult : MonoBehaviour
{
	[SerializeField] private GameObject gameResultClear;
	[SerializeField] private GameObject gameResultFail;
	
	[SerializeField] private GameObject stageComplete;
	[SerializeField] private GameObject actComplete;
	
	[SerializeField] private GameObject rewardProgress;
	[SerializeField] private GameObject[] rewardGradeBG;
	[SerializeField] private GameObject[] rewardGradeText;
	
	[SerializeField] private Image gauge;
	[SerializeField] private float gaugeWidth = 0f;
	[SerializeField] private Text text_GaugeAmount;
	[SerializeField] private float gaugeTime = 0f;
	[SerializeField] private float rewardPopupWaitTime;
	[SerializeField] private Text text_GoldAmount;
	
	[SerializeField] private UIGameResultRewardMultiplier rewardMultiplier;
	
	[SerializeField] private GameObject button_Next;
	[SerializeField] private GameObject button_ReTry;

	[SerializeField] private GameObject crossPromo;
	
	private GameResultInfo resultInfo;
	
	private bool buttonLock = false;
	private bool init = false;
	
	#region init
	private void Awake()
	{
		// The gold buttons that call through the event component reach this result.
		GetComponent<UIGameResultEvent>().SetGameResultBase(this);
	}
	
	private void Start()
	{
		
	}

	private void Update()
	{
	}
	
	/// <summary>
	/// Disabling the panel stops the gauge coroutine and unlocks buttons so the next ShowResult
	/// starts clean.
	/// </summary>
	private void OnDisable()
	{
		StopAllCoroutines();
		
		buttonLock = false;
	}
	#endregion

	public void ShowResult(GameResultInfo resultInfo)
	{
		this.resultInfo = resultInfo;
		
		if (resultInfo.clear)
		{
			// An act's last stage shows the act-complete panel in place of the stage-complete one.
			gameResultFail.SetActive(false);
			stageComplete.SetActive(!resultInfo.actClear);
			actComplete.SetActive(resultInfo.actClear);
			text_GoldAmount.text = string.Format(DEFINE.POINT_FORMAT, resultInfo.rewardGold);
			button_Next.GetComponent<Button>().interactable = true;
			rewardMultiplier.gameObject.SetActive(true);

			// Clearing init makes the next gauge coroutine re-read the gauge parent before
			// measuring its width.
			init = false;
			GetComponent<UIGameResultEvent>().StartRewardGauge();
			gameResultClear.SetActive(true);

			if (resultInfo.rewardComplete)
				GetRewardItem();
		}
		else
		{
			gameResultClear.SetActive(false);
			gameResultFail.SetActive(true);
		}
	}
	
	/// <summary>
	/// Resets the gauge to zero width before the fill tween, so a repeat run always animates from
	/// empty.
	/// </summary>
	private void SetRewardGauge()
	{
		gaugeWidth = 0;
		
		gauge.rectTransform.sizeDelta = new Vector2(gaugeWidth, 0f);
		text_GaugeAmount.text = "";

		// ui 연결된 2배 이벤트 세팅
		rewardMultiplier.SetGameResultBase(this);
		rewardMultiplier.SetButtonLock(false);
		rewardMultiplier.InitInfo(resultInfo.rewardGold);
		
		StartCoroutine(ShowRewardGauge());
	}

	/// <summary>
	/// A finished reward progress gives its item at once; a character is then shown after a short wait.
	/// </summary>
	private void GetRewardItem()
	{
		if (resultInfo.rewardItemType == ItemType.rope)
		{
			UserDataManager.Instance.AddWeb(resultInfo.rewardItemNo);
			UserDataManager.Instance.AddNotifyKey(TableManager.Instance.GetRopeInfo(resultInfo.rewardItemNo).unlockStageNo);
			UserDataManager.Instance.Save();
			return;
		}

		int no = resultInfo.rewardItemNo;
		UserDataManager.Instance.AddCharacter(no);
		UserDataManager.Instance.AddNotifyKey(TableManager.Instance.GetCharacterInfo(no).unlockStageNo);
		UserDataManager.Instance.Save();
		this.ExecuteDelay(() => UIManager.Instance.GetPopupManager.OpenPopup_GetCharacter(no), rewardPopupWaitTime);
	}

	public void StartRewardGauge()
	{
		SetRewardGauge();
	}

	IEnumerator ShowRewardGauge()
	{
		RectTransform rtObject = null;
		// Waits at least one frame and until the gauge parent is a RectTransform, so its width is
		// valid for the lerp below.
		while (init == false)
		{
			rtObject = gauge.transform.parent as RectTransform;
			init = rtObject != null;

			yield return null;
		}
		
		// A clear earns the whole reward, so the gauge fills the parent's width.
		gaugeWidth = rtObject.sizeDelta.x;
		int rewardGold = resultInfo.rewardGold;
		
		// 보상 UI 동작 관련 이펙트 재생
		gauge.transform.parent.parent.GetChild(2).gameObject.SetActive(false);
		// Toggling off then on restarts the effect object even if it was already active.
		gauge.transform.parent.parent.GetChild(2).gameObject.SetActive(true);
		
		// 보상 사운드 재생
		SoundManager.Instance.Play(SoundType.QuestReward);
		
		gauge.rectTransform.DOSizeDelta(new Vector2(gaugeWidth, 0), gaugeTime, false).SetEase(Ease.InOutSine).SetUpdate(true)
			.OnUpdate(() =>
			{
				// The shown amount follows the gauge's current width as a share of the full parent
				// width, counting up to rewardGold.
				text_GaugeAmount.text = string.Format(DEFINE.POINT_FORMAT, (long)(rewardGold*gauge.rectTransform.rect.width/rtObject.sizeDelta.x));
			})
			.OnComplete(() =>
			{
				// The multiplier then offers the reward doubled for an ad.
				rewardMultiplier.SetMultiplier(2);
			});
	}

	public void SetMultiplier(int multiplyValue)
	{
		rewardMultiplier.SetMultiplier(multiplyValue);
	}
	
	/// <summary>
	/// Locks the Next button first so the player cannot leave the screen while the payout is
	/// pending.
	/// </summary>
	public void OnGetGoldReward(int multiplyValue)
	{
		buttonLock = true;
		button_Next.GetComponent<Button>().interactable = false;
		
		switch (multiplyValue)
		{
			case 1:
				GetGold(resultInfo.rewardGold);
				break;
			
			// The multiplier is set before the ad and again after it completes; if no ad can be
			// shown, the ad-failed notice shows and the buttons unlock again.
			case 2:
				SetMultiplier(multiplyValue);
				
				AppLovinManager.Instance.ShowRewardAd(AdsType.RV_GoldDouble, result =>
				{
					if (result == 1)
					{
						SetMultiplier(multiplyValue);
						rewardMultiplier.HideAdsImage();
						GetGold(resultInfo.rewardGold * multiplyValue);
					}
					else
					{
						UIManager.Instance.GetGlobalUI.ShowAdsFail();
						buttonLock = false;
						button_Next.GetComponent<Button>().interactable = true;
						rewardMultiplier.SetButtonLock(false);
					}
				});

				break;
		}
	}
	/// <summary>
	/// Adds and saves the gold, shows the new amount and moves on to the next stage.
	/// </summary>
	private void GetGold(int gold)
	{
		UserDataManager.Instance.AddGold(gold);
		UserDataManager.Instance.Save();
		UIManager.Instance.GetGlobalUI.SetGoldAmount(UserDataManager.Instance.Gold);
		
		rewardMultiplier.Stop();
		OnNext();
	}
	
	public void OnNext()
	{
		// Only a won result can move on; this returns at once on a fail.
		if (!resultInfo.clear)
			return;

		UserDataManager.Instance.Save();

		gameObject.SetActive(false);

		StageManager.Instance.PlayStage();
	}

	/// <summary>
	/// The stage is skipped only after a watched ad; otherwise the ad-failed notice shows.
	/// </summary>
	public void OnSkipStage()
	{
		AppLovinManager.Instance.ShowRewardAd(AdsType.RV_StageSkip, result =>
		{
			if (result != 1)
			{
				UIManager.Instance.GetGlobalUI.ShowAdsFail();
				return;
			}

			gameObject.SetActive(false);
			StageManager.Instance.SkipStage();
		});
	}

	public void OnRestartStage()
	{
		RestartStage();
	}
	
	private void RestartStage()
	{
		rewardMultiplier.Stop();
		rewardMultiplier.gameObject.SetActive(false);

		gameObject.SetActive(false);

		StageManager.Instance.RestartStage();
	}
}
