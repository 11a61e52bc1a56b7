using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Orders stages into acts. Act 0 is the ads list, and acts 1 and up map to actList index actNo -
/// 1. Stage numbers start at 1.
/// </summary>
public class StageManager : MonoBehaviourSingleton<StageManager>
{
    [SerializeField]
    private GameObject testStage;
    [SerializeField, HideInInspector]
    private ActList[] actList;
    [HideInInspector]
    public bool showActList;
    [SerializeField, HideInInspector]
    private List<GameObject> stageListForADS;
    [HideInInspector]
    public bool showStageListForADS;
    [SerializeField]
    private Material[] color01;
    [SerializeField]
    private Material[] color02;
    [SerializeField]
    private int adsStageCount = 5;

    int totalStageCount;
    Stage currentStage;
    int currentColorIndex;
    int currentStageNo;
    bool currentAdsStage;

    /// <summary>
    /// Numbers every StageList in order starting at 1 and tags the last item of each as
    /// "FinalStage".
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        totalStageCount = 1;
        foreach (ActList list in actList)
        {
            foreach (StageList list2 in list.list)
            {
                list2.totalNumber = totalStageCount++;
               
                for (int i = 0; i < list2.items.Count; ++i)
                {
                   
                    if (i == list2.items.Count - 1)
                    {
                        //---「FinalStage」Tagにした

                        list2.items[i].tag = "FinalStage"; 
                    }
                }
            }
        }
        // 指定したステージからのスタート
        {
            // The saved start point is read once and reset to -1 at once, so a later Awake does
            // not jump to it again.
            int act = UserDataManager.actNoTemp;
            int stage = UserDataManager.stageNoTemp;
            UserDataManager.actNoTemp = -1;
            UserDataManager.stageNoTemp = -1;
            if (act != -1 && stage != -1)
            {
                LoadStage(GetTotalStageNo(act, stage), true, act == 0);
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Called at boot and on the way back to the lobby: no stage is left in play.
    /// </summary>
    public void Init()
    {
        if (currentStage != null)
        {
            currentStage.gameObject.SetActive(false);
            Destroy(currentStage.gameObject);
        }
        currentStage = null;
    }

    /// <summary>
    /// Loads and starts the saved stage (next and the lobby's start come here).
    /// </summary>
    public void PlayStage()
    {
        LoadStage(UserDataManager.Instance.PlayStage);
    }

    /// <summary>
    /// Loads the stage just played again (retry), with its ads flag.
    /// </summary>
    public void RestartStage()
    {
        LoadStage(currentStageNo, false, currentAdsStage);
    }

    /// <summary>
    /// Moves on to the next stage without playing this one.
    /// </summary>
    public void SkipStage()
    {
        SaveNextStage();
        PlayStage();
    }

    /// <summary>
    /// Saves the stage after the one played, when it was the saved stage (not an ads stage nor an
    /// earlier stage picked from the list). After the last stage the numbering starts again at 1 on
    /// the next level.
    /// </summary>
    public void SaveNextStage()
    {
        if (currentAdsStage || currentStageNo != UserDataManager.Instance.PlayStage)
            return;
        if (currentStageNo >= GetStageCount())
        {
            UserDataManager.Instance.IncStageLoop();
            UserDataManager.Instance.SaveStage(1);
        }
        else
        {
            UserDataManager.Instance.SaveStage(currentStageNo + 1);
        }
    }

    public int GetCurrentStageNo()
    {
        return currentStageNo;
    }

    public bool IsAdsStage()
    {
        return currentAdsStage;
    }

    public int GetStageCount()
    {
        int count = 0;
        foreach (ActList list in actList)
        {
            count += list.list.Count;
        }
        return count;
    }
    public int GetADSStageCount()
    {
        int count = 0;
        foreach (GameObject g in stageListForADS)
        {
            count++;
        }
        return count;
    }
    /// <summary>
    /// Searches act 0 (ads, only for an ads stage) or else each act, matching stageNo against entry
    /// + 1. Unknown numbers give null with both outs set to -1.
    /// </summary>
    GameObject GetStage(int stageNo, bool adsStage, out int actNo, out int stageIndex)
    {
        GameObject result;

        List<int> actStageList = adsStage ? GetActStageList(0) : new List<int>();
        foreach (int ii in actStageList)
        {
            if ((1 + ii) == stageNo)
            {
                actNo = 0;
                stageIndex = ii;
                result = stageListForADS[actStageList[ii]];
                return result;
            }
        }
        actNo = 0;
        foreach (ActList list in actList)
        {
            actNo++;
            actStageList = GetActStageList(actNo);
            foreach (int ii in actStageList)
            {
                if ((1 + ii) == stageNo)
                {
                    stageIndex = ii;
                    // The item within the stage is picked by the saved stage level; past the last
                    // item the last one is kept.
                    StageList stage = list.list[actStageList.IndexOf(ii)];
                    result = stage.items[Mathf.Min(UserDataManager.Instance.StageLoop, stage.items.Count - 1)];
                    return result;
                }
            }
        }
        actNo = -1;
        stageIndex = -1;
        result = null;
        return result;
    }

    /// <summary>
    /// Picks the music, puts the stage in place of the old one (testStage when set), colours it, puts
    /// the player at its start, starts the camera and the play screen, then starts the stage.
    /// </summary>
    public void LoadStage(int stageNo, bool selectStage = false, bool adsStage = false)
    {
        int actNo;
        int stageIndex;
        GameObject result = GetStage(stageNo, adsStage, out actNo, out stageIndex);
        if (result)
        {
            if (selectStage)
            {
                SoundManager.Instance.PlayBGMSound(BGM_SOUND_TYPE.STAGE);
            }
            else if (IsActLastStage(stageNo))
            {
                SoundManager.Instance.PlayBGMSound(BGM_SOUND_TYPE.GIMMICK);
            }
            else if ((stageNo != stageListForADS.Count) && ((actNo != -1) && (stageIndex % adsStageCount).Equals(adsStageCount - 1)))
            {
                SoundManager.Instance.PlayBGMSound(BGM_SOUND_TYPE.GIMMICK);
            }
            else
            {
                SoundManager.Instance.PlayBGMSound(BGM_SOUND_TYPE.STAGE);
            }
            Init();
            currentStage = Instantiate(testStage != null ? testStage : result).GetComponent<Stage>();
            currentStageNo = stageNo;
            currentAdsStage = adsStage;
            ChangeStageColor();

            Player player = FindObjectOfType<Player>();
            player.ResetState();
            player.SetInitPosition(currentStage.startPos);
            CameraController.Instance.SetTarget(player.transform);
            CameraController.Instance.ReadyPlay(currentStage.StartCameraPosition);
            CameraController.Instance.StartPlayAfterZoomIn(null);

            UIManager.Instance.StartPlay();
            currentStage.StartPlay();
            UIManager.Instance.GetPlayUI.SetStageEnemys(currentStage.GetEnemyCount());
        }
    }

    public Stage GetCurrentStage()
    {
        return currentStage;
    }
    public void SetColorIndex(int index)
    {
        currentColorIndex = index;
    }
    //このステージの色を変える関数１
    public void ChangeStageColor()
    {
        // Both colour arrays must be longer than currentColorIndex.
        currentStage.SetColor(color01[currentColorIndex], color02[currentColorIndex]);
    }

    /// <summary>
    /// Editor helper: keeps the first count entries, and new slots stay null. A negative count
    /// gives an empty array.
    /// </summary>
    public void ResizeActList(int count)
    {
        int originalActCount = (actList != null) ? actList.Length : 0;
        ActList[] actListTemp = new ActList[Mathf.Max(0, count)];
        for (int i = 0; i < originalActCount; ++i)
        {
            if (i >= count) break;
            actListTemp[i] = actList[i];
        }
        actList = actListTemp;
    }

    public void ResizeStageList(int act, int count)
    {
        if (act >= actList.Length)
        {
            return;
        }
        int originalCount = (actList[act].list != null) ? actList[act].list.Count : 0;
        List<StageList> stageListTemp = new List<StageList>();
        for (int i = 0; i < originalCount; ++i)
        {
            if (i >= count) break;
            stageListTemp.Add(actList[act].list[i]);
        }
        actList[act].list = stageListTemp;
    }

    /// <summary>
    /// Appends a StageList unless one with equal items is already in the act; an out-of-range act
    /// does nothing.
    /// </summary>
    public void AddStageList(int act, List<GameObject> items)
    {
        if (act < actList.Length)
        {
            foreach (StageList st in actList[act].list)
            {
                if (ResourceUtil.ListEquals(st.items, items))
                {
                    Debug.LogWarning("耳コルインテう゛ぁリdスｔキfｄ");
                    return;
                }
            }
            actList[act].list.Add(new StageList());
            actList[act].list[actList[act].list.Count - 1].items = items;
        }
    }

    public void ResizeStageListADS(int count)
    {
        int originalCount = (stageListForADS != null) ? stageListForADS.Count : 0;
        List<GameObject> stageListForADSTemp = new List<GameObject>();
        for (int i = 0; i < originalCount; ++i)
        {
            if (i >= count) break;
            stageListForADSTemp.Add(stageListForADS[i]);
        }
        stageListForADS = stageListForADSTemp;
    }
    /// <summary>
    /// The act (from 1) that holds the stage number, or 0 if none does.
    /// </summary>
    public int GetActNoByStageNo(int stageNo)
    {
        int actNo = 0;
        for (int i = 0; i < actList.Length; ++i)
        {
            List<int> stageList = new List<int>();
            foreach (StageList list2 in actList[i].list)
            {
                stageList.Add(list2.totalNumber);
            }
            if (stageList.Contains(stageNo))
            {
                actNo = i + 1;
                break;
            }
        }
        return actNo;
    }
    /// <summary>
    /// Throws if any act has an empty list, because the last entry is read without a check.
    /// </summary>
    public bool IsActLastStage(int stageNo)
    {
        bool result = false;
        foreach (ActList list in actList)
        {
            List<int> stageList = new List<int>();
            foreach (StageList list2 in list.list)
            {
                stageList.Add(list2.totalNumber);
            }
            if (stageList[stageList.Count - 1].Equals(stageNo))
            {
                result = true;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Act 0 gives the ads indexes 0 to n-1; act n gives its stages' numbers less 1, in order; an
    /// act past the last gives null.
    /// </summary>
    public List<int> GetActStageList(int actNo)
    {
        List<int> result;

        if (actNo == 0)
        {
            result = new List<int>();
            for (int i = 0; i < stageListForADS.Count; ++i)
            {
                result.Add(i);
            }
            return result;
        }
        int actIndex = actNo - 1;
        if (actList.Length > actIndex)
        {
            result = new List<int>();
            foreach (StageList list2 in actList[actIndex].list)
            {
                result.Add(list2.totalNumber - 1);
            }
        }
        else
        {
            result = null;
        }
        return result;
    }

    /// <summary>
    /// The number of the stage at an index (from 0) of an act; for act 0, the ads stage's number.
    /// Throws if the act is unknown or the index is out of range.
    /// </summary>
    public int GetTotalStageNo(int actNo, int stageNo)
    {
        int result = GetActStageList(actNo)[stageNo] + 1;
        return result;
    }
}
