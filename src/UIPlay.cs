/*
 * Drives the in-stage overlay: a pool of cuttable-point markers, one marker per target type, a
 * tutorial hint, the boss intro, a three-pip boss HP bar, the result panel and the enemy list.
 * Awake builds the marker pool, hides everything through InitUI and subscribes to the message
 * relay. Boss intro and HP requests arrive there together with a callback to run once they are
 * handled. The button handlers forward to StageManager, and OnExitPlay also restores the lobby.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPlay : MonoBehaviour
{
    [SerializeField]
    private UIGameResult gameResult;

    [SerializeField]
    private GameObject cuttableGuideUI;
    [SerializeField]
    private GameObject targetWallGuideUI;
    [SerializeField]
    private GameObject targetDisableGuideUI;
    [SerializeField]
    private GameObject targetEnemyGuideUI;
    [SerializeField]
    private GameObject targetItemGuideUI;

    [SerializeField]
    private GameObject tutorialUI;

    [Header("BOSS")]
    [SerializeField]
    private GameObject bossIntroUI;
    [SerializeField]
    private GameObject bossHPUI;
    [SerializeField]
    private GameObject[] bossHPFill;
    [SerializeField]
    private GameObject[] bossHPEmpty;


    [SerializeField]
    private GameObject debugUI;

    [SerializeField]
    private UIScrollViewStageEnemyList stageEnemyList;

    /// <summary>
    /// Holds UICharacter.MAX_GUIDE clones, addressed by the index passed to ShowCuttableUI.
    /// </summary>
    private List<GameObject> cuttableGuideUIList;
    /// <summary>
    /// The marker shown most recently, used when ordering the next one.
    /// </summary>
    private GameObject prevGuideUI;

    private void Awake()
    {
        cuttableGuideUIList = new List<GameObject>();
        for (int i = 0; i < UICharacter.MAX_GUIDE; i++)
        {
            GameObject guide = Instantiate(cuttableGuideUI);
            guide.transform.parent = this.transform;
            // Reparenting through transform.parent keeps the world transform, so the local scale
            // is set again afterwards.
            guide.transform.localScale = new Vector3(1, 1, 0);

            cuttableGuideUIList.Add(guide);
        }

        // Runs after the pool is filled, because InitUI calls HideCuttableUI, which walks the
        // pool.
        InitUI();

        UIMessageProcess.Instance.AddListener(OnMessage);
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void InitUI()
    {
        HideCuttableUI(0);
        HideTargetGuideUI();
        tutorialUI.SetActive(false);
        bossIntroUI.SetActive(false);
        bossHPUI.SetActive(false);
        gameResult.gameObject.SetActive(false);
        debugUI.SetActive(false);
    }

    public void StartPlay()
    {
        gameResult.gameObject.SetActive(false);
        bossHPUI.SetActive(false);
    }

    public void ShowResult(GameResultInfo info)
    {
        gameResult.gameObject.SetActive(true);
        gameResult.ShowResult(info);
    }

    public void ShowCuttableUI(int index, Vector3 pos)
    {
        // index must lie between 0 and MAX_GUIDE-1, or the list lookup throws.
        cuttableGuideUIList[index].SetActive(true);

        Vector3 offset = pos;
        // For example, pos (2, 3, 0) places the marker at (1.85, 3.65, 0).
        offset.x -= 0.15f;
        offset.y += 0.65f;
        cuttableGuideUIList[index].transform.position = offset;

        //가이드 UI가 나온 순서대로 정렬되도록 처리
        if (prevGuideUI != null)
        {
            // Before the new marker is moved to the end, the previous one is shifted one slot
            // later among its siblings.
            prevGuideUI.transform.SetSiblingIndex(prevGuideUI.transform.GetSiblingIndex() + 1);
        }

        cuttableGuideUIList[index].transform.SetAsLastSibling();
        prevGuideUI = cuttableGuideUIList[index];
    }

    /// <summary>
    /// Markers below start are switched on and the rest off. For example, start 2 shows markers 0
    /// and 1, and start 0 hides them all.
    /// </summary>
    public void HideCuttableUI(int start)
    {
        for (int i = 0; i < cuttableGuideUIList.Count; i++)
        {
            cuttableGuideUIList[i].SetActive(i < start);
        }
    }

    /// <summary>
    /// Only the marker for the given type is moved and shown. The others keep their state until
    /// HideTargetGuideUI clears them.
    /// </summary>
    public void ShowTargetGuideUI(PlayTargetType type, Vector3 pos)
    {
        GameObject gameObject = null;
        switch (type)
        {
            case PlayTargetType.wall: gameObject = targetWallGuideUI; break;
            case PlayTargetType.disable: gameObject = targetDisableGuideUI; break;
            case PlayTargetType.enemy: gameObject = targetEnemyGuideUI; break;
            case PlayTargetType.item: gameObject = targetItemGuideUI; break;
        }

        Vector3 offset = pos;
        // For example, pos (2, 3) places the marker at (1.5, 2.5).
        offset.x -= 0.5f;
        offset.y -= 0.5f;
        gameObject.transform.position = offset;
        gameObject.SetActive(true);
    }

    public void HideTargetGuideUI()
    {
        targetWallGuideUI.SetActive(false);
        targetDisableGuideUI.SetActive(false);
        targetEnemyGuideUI.SetActive(false);
        targetItemGuideUI.SetActive(false);
    }

    public void ShowTutorial(bool show, Vector3 pos)
    {
        // The position is updated even when show is false.
        tutorialUI.transform.position = pos;
        tutorialUI.SetActive(show);
    }

    public void SetStageEnemys(int count)
    {
        stageEnemyList.SetStageEnemys(count);
    }

    public void RemoveEnemy(int index)
    {
        stageEnemyList.RemoveEnemy(index);
    }
    public void OnExitPlay()
    {
        // Back to the lobby: the play screen is cleared and no stage is left in play.
        InitUI();
        StageManager.Instance.Init();
        UIManager.Instance.GetLobbyUI.gameObject.SetActive(true);
        UIManager.Instance.GetLobbyUI.InitUI();
        SoundManager.Instance.PlayBGMSound(BGM_SOUND_TYPE.LOBBY);
    }

    public void OnSkipStage()
    {
        StageManager.Instance.SkipStage();
    }

    public void OnNext()
    {
        StageManager.Instance.PlayStage();
    }

    public void OnRestartStage()
    {
        StageManager.Instance.RestartStage();
    }

    public void ShowBossIntro(System.Action finish)
    {
        // Zooms the main camera's SquareUI to orthographic size 8. finish runs 1.5 seconds later,
        // and the intro panel stays up until CLEAR_BOSS_INTRO arrives.
        Camera.main.GetComponent<SquareUI>().CameraOrthoSizeChanging(8.0f);
        bossIntroUI.SetActive(true);
        this.ExecuteDelay(() =>
        {
            finish();
        }, 1.5f);
    }

    public void SetBossHP(int hp)
    {
        bossHPUI.SetActive(true);
        // Uses the first three entries of each array. With hp 2, fills 0 and 1 and empty 2 are
        // shown. An hp of 3 or more fills every pip, and 0 or less empties them all.
        for (int i = 0; i < 3; i++)
        {
            bossHPFill[i].SetActive(i < hp);
            bossHPEmpty[i].SetActive(i >= hp);
        }
    }
    private void OnMessage(UIMessage message)
    {
        switch (message.messageID)
        {
            case UIMessageDefine.PLAY_BOSS_INTRO:
                {
                    ShowBossIntro(message.messageProcess);
                }
                break;
            case UIMessageDefine.CLEAR_BOSS_INTRO:
                {
                    bossIntroUI.SetActive(false);
                }
                break;
            case UIMessageDefine.SHOW_BOSS_HPUI:
                {
                    // Data that is not a boxed int reads as 0, so every pip shows empty. The
                    // sender's callback then runs at once.
                    SetBossHP((message.data as int?) ?? 0);
                    message.messageProcess();
                }
                break;
        }
    }
}
