using System.Collections;
using MivoVex;
using I2.Loc;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TalreRel;
using PureData;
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

	private float crossPromoX;
	private float crossPromoY;
	private float crossPromoWidth;
	private float crossPromoHeight;
	
	#region init
	private void Awake()
	{
		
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
		
		if (resultInfo.result == Define.GameResult.WIN)
		{
			// Stage 16 and every 15th stage after it (31, 46, ...) take the act-complete branch,
			// since (STAGE - 1) % 15 is 0 there; all lower stages and the rest get the reward
			// gauge.
			if (AccountManager.Instance.MyUser.STAGE < 16 || (AccountManager.Instance.MyUser.STAGE - 1) % 15 > 0)
			{
				GetComponent<UIGameResultEvent>().StartRewardGauge();
				gameResultClear.SetActive(true);
			}
			else
			{
				actComplete.SetActive(true);
				actComplete.GetComponent<ActComplete>().ShowResult();
				
				// Only these two country codes keep a promo rect; every other code zeroes it and
				// hides the promo before the request returns.
				switch (RemotePath.URL_COUNTRY_CODE)
				{
					case "US":
					case "KR":
						crossPromoX = 0.004f;
						crossPromoY = 0.12f;
						crossPromoWidth = 0.93f;
						crossPromoHeight = 0.2f;
						break;
					default:
						crossPromoX = 0f;
						crossPromoY = 0f;
						crossPromoWidth = 0f;
						crossPromoHeight = 0f;
						crossPromo.SetActive(false);
						break;
					}
				
				// The callback can show the promo again on success, even for country codes the
				// switch above hid.
				ApiManager.Instance.RequestGetPromo(result =>
				{
					Debug.Log("Promotion result " + result.GetStatus());
						
					if (result.GetStatus() == RemoteConst.Api.Status.SUCCESS)
					{
						crossPromo.SetActive(true);
						crossPromo.GetComponentInChildren<UnityEngine.UI.RawImage>().texture = result.image;
						crossPromo.GetComponent<BasePopup>().SetOnClickListener(id =>  Application.OpenURL(result.link));
					}
					else
					{
						crossPromo.SetActive(false);
					}
				});
			}
			// Clearing init makes the next gauge coroutine re-read the gauge parent before
			// measuring its width.
			init = false;
		}
		else
		{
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

		BGModeInfo infoMode = TableManager.Instance.BGModeTable.GetBGModeInfo(CommonUtils.GetStageMode(MainUserStage.Select));
		
		// 보상에 대한 기준 값 세팅
		long[] goldRate = new long[4]{(long)(infoMode.GOLD*0.8), (long)(infoMode.GOLD*0.9), infoMode.GOLD, (long)(infoMode.GOLD*1.1)};

		// ui 연결된 2배 이벤트 세팅
		rewardMultiplier.SetGameResultBase(this);
		// Seeds the multiplier with the full tier gold; ShowRewardGauge replaces it with the
		// kill-scaled amount. BonusValue must be 1..4 to index goldRate.
		rewardMultiplier.InitInfo((int)goldRate[GameManager.Instance.BonusValue - 1]);
		
		StartCoroutine(ShowRewardGauge());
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
		
		var localBonus = GameManager.Instance.LocalBonus;
		
		BGModeInfo infoMode = TableManager.Instance.BGModeTable.GetBGModeInfo(CommonUtils.GetStageMode(MainUserStage.Select));
		
		// 보상에 대한 기준 값 세팅
		long[] goldRate = new long[4]{(long)(infoMode.GOLD*0.8), (long)(infoMode.GOLD*0.9), infoMode.GOLD, (long)(infoMode.GOLD*1.1)};

		// 실제 보상 값 세팅
		gaugeWidth = Mathf.Lerp(0, rtObject.sizeDelta.x, resultInfo.killPercent);
		
		// Example: GOLD 1000, BonusValue 2, killPercent 0.5 gives 900 * 0.5 = 450.
		long rewardGold = (long) (goldRate[GameManager.Instance.BonusValue - 1] * resultInfo.killPercent);
		long resultGold = (long)(goldRate[GameManager.Instance.BonusValue - 1] * resultInfo.killPercent);
		rewardMultiplier.InitInfo((int)resultGold);
		
		// 보스 잡기 제한 시간
		const int LEVEL_3_TICK_MIN = 3;
		// 보스 못잡음
		const int LEVEL_4_TICK_MIN = 4;
		
		// Tick 3 doubles and tick 4 quadruples the fill time; any other tick keeps the base
		// gaugeTime.
		int timeRate = 1;
		if (resultInfo.killTick == LEVEL_3_TICK_MIN)
		    timeRate = 2;
		else if (resultInfo.killTick == LEVEL_4_TICK_MIN)
		    timeRate = 4;
		
		// 보상 UI 동작 관련 이펙트 재생
		gauge.transform.parent.parent.GetChild(2).gameObject.SetActive(false);
		// Toggling off then on restarts the effect object even if it was already active.
		gauge.transform.parent.parent.GetChild(2).gameObject.SetActive(true);
		
		// 보상 사운드 재생
		SoundManager.Instance.PlayEffectSound("54");
		
		// A stored local bonus of 2 or more shows its multiplier at once and, on fill end, pays
		// through OnGetGoldReward instead of resetting.
		if(localBonus >= 2)
			rewardMultiplier.SetMultiplier(localBonus);
		
		gauge.rectTransform.DOSizeDelta(new Vector2(gaugeWidth, 0), gaugeTime * timeRate, false).SetEase(Ease.InOutSine).SetUpdate(true)
			.OnUpdate(() =>
			{
				// The shown amount follows the gauge's current width as a share of the full parent
				// width, counting up to rewardGold.
				text_GaugeAmount.text = string.Format(DEFINE.POINT_FORMAT, (long)(rewardGold*gauge.rectTransform.rect.width/rtObject.sizeDelta.x));
			})
			.OnComplete(() =>
			{
				if (localBonus >= 2)
				{
					OnGetGoldReward(localBonus);
				}
				else
				{
					ResetLocalBonus();
				}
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
				// This uses a fixed 0.9 tier, not the BonusValue tier the gauge showed; a larger
				// stored localBonusLastGold only changes the notified amount, not the gold added.
				var gold = (long) (TableManager.Instance.BGModeTable.GetBGModeInfo(CommonUtils.GetStageMode(MainUserStage.Select)).GOLD * 0.9f * resultInfo.killPercent);
                    
				if (resultInfo.localBonusLastGold > gold)
				{
					GameNotify.Instance.onNotifyGetGold(resultInfo.localBonusLastGold, true);
				}
				else
				{
					GameNotify.Instance.onNotifyGetGold(gold, true);	
				}

				// User fields are changed only after the forced save call returns through its
				// callback.
				NetworkManager.ForceSaveUserData(() =>
				{
					RewardManager rewardManager = new RewardManager();
					RewardManager.RewardInfo rewardInfo = new RewardManager.RewardInfo();
                    
					// 사용자 데이터에 변경 사항 적용
					AccountManager.Instance.MyUser.STAGE = MainUserStage.Select;
					AccountManager.Instance.MyUser.GOLD += gold;
					AccountManager.Instance.MyUser.LOCALBONUS = 0;
					UIManager.Instance.TopUI.NotifyChange();
						
					// 보상 세팅
					rewardManager.AddRewardData(rewardInfo, RewardManager.RewardType.GOLD, gold, string.Empty);
					// 보상 화면 보여줌
					UIManager.Instance.ShowUI<UIPopupReward>("PopupParent", ui => { ui.InitReward(rewardInfo, value => ResetLocalBonus(), false); });
					
					rewardMultiplier.Stop();
				});
                
				break;
			
			// The multiplier is set before the ad and again after it completes; if no ad can be
			// shown, the shop opens.
			case 2:
				SetMultiplier(multiplyValue);
				
				MAlSdkManager.Instance.ShowAd(AdLocation.BonusCurrency, result =>
				{
					if (result == MAlSdkManager.AdResult.COMPLETED)
					{
						SetMultiplier(multiplyValue);
						rewardMultiplier.HideAdsImage();
					}
					else if (result == MAlSdkManager.AdResult.IMPOSSIBLE)
					{
						UIManager.Instance.ShowUI<UIPopupShop>("PopupParent");
					}
				});

				break;
		}
	}
	/// <summary>
	/// Maps levelSet 0..10 to a multiplier of 4, 3, 2, 1, 1, 1, 1, 2, 3, 4, 5; other values leave
	/// the multiplier unchanged.
	/// </summary>
	private void ResetLocalBonus()
	{
		GameManager.Instance.localBonusLastGold = 0;
		
		//현재 스테이지 기준 재화 배율 변경
		switch (MapHandler.Instance.levelSet)
		{
			case 0:
				rewardMultiplier.SetMultiplier(4);
				break;
			case 1:
				rewardMultiplier.SetMultiplier(3);
				break;
			case 2:
				rewardMultiplier.SetMultiplier(2);
				break;
			case 3:
			case 4:
			case 5:
			case 6:
				rewardMultiplier.SetMultiplier(1);
				break;
			case 7:
				rewardMultiplier.SetMultiplier(2);
				break;
			case 8:
				rewardMultiplier.SetMultiplier(3);
				break;
			case 9:
				rewardMultiplier.SetMultiplier(4);
				break;
			case 10:
				rewardMultiplier.SetMultiplier(5);
				break;
		}
	}
	
	public void OnNext()
	{
		// Only a won result can move on; this returns at once on a fail.
		if (resultInfo.result != Define.GameResult.WIN)
			return;

		NetworkManager.ForceSaveUserData(null);

		UIManager.Instance.OnBackPressed();

		GameManager.Instance.EndGame(Define.GameMode.MAIN, resultInfo.result, resultInfo.killPercent);

		// Build index 0 needs the play scene and its background rebuilt by hand.
		if (SceneManager.GetActiveScene().buildIndex == 0)
		{
			UIManager.Instance.ShowScene<GamePlayScene>();

			AddressableAssetLoadManager.GetInstance().OnGetGameObjectCallback("BackgroundController",
				gameObject => { gameObject.transform.SetParent(FindObjectOfType<GamePlayScene>().BGRoot, false); });
		}
	}

	/// <summary>
	/// The chest is granted and the stage set only after the skip popup runs its callback.
	/// </summary>
	public void OnSkipStage()
	{
		UIManager.Instance.ShowUI<UIPopupStageSkipInfo>("PopupParent", ui =>
		{
			ui.SetCallback(() =>
			{
				// 보물상자로 보상 지급
				RewardManager rewardManager = new RewardManager();
				RewardManager.RewardInfo rewardInfo = new RewardManager.RewardInfo();

				AccountManager.Instance.MyUser.STAGE = MainUserStage.Select;
				rewardManager.AddRewardData(rewardInfo, RewardManager.RewardType.RANDOMBOX, 1, string.Empty);
				UIManager.Instance.ShowUI<UIPopupReward>("PopupParent", rewardPopup => { rewardPopup.InitReward(rewardInfo, null, false); });

				UIManager.Instance.OnBackPressed();
				GameManager.Instance.EndGame(Define.GameMode.MAIN, resultInfo.result, resultInfo.killPercent);
			});
		});
	}

	public void OnRestartStage()
	{
		RestartStage();
	}
	
	private void LoadRestart()
	{
		GameManager.Instance.LoadRestart();
	}
	
	private void LoadRestartMapEditor()
	{
		GameManager.Instance.LoadRestartMapEditor();
	}
	
	private void RestartStage()
	{
		rewardMultiplier.Stop();
		rewardMultiplier.gameObject.SetActive(false);

		UIManager.Instance.OnBackPressed();

		// Map IDs above 10000 reload with LoadRestart, the rest with LoadRestartMapEditor; the
		// callback is assigned after LoadScene is called.
		if (AccountManager.Instance.GetCurrentUser().selectMapID > 10000)
		{
			AddressableAssetLoadManager.GetInstance().OnGetGameObject("LoadScene", gameObject =>
			{
				var _loadScene = gameObject.GetComponent<LoadScene>();
				
				_loadScene.LoadScene(Constants.Scenes.GAME_SCENE);
				
				_loadScene.onLoadStartCallback = LoadRestart;
			});
		}
		else
		{
			AddressableAssetLoadManager.GetInstance().OnGetGameObject("LoadScene", gameObject =>
			{
				var _loadScene = gameObject.GetComponent<LoadScene>();
				
				_loadScene.LoadScene(Constants.Scenes.GAME_SCENE);
				
				_loadScene.onLoadStartCallback = LoadRestartMapEditor;
			});
		}
	}
}
