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

    int totalStageCount;
    Stage currentStage;
    int currentColorIndex;

    List<int> actStageListTemp;

    /// <summary>
    /// Numbers every StageList in order starting at 1 and tags the last item of each as
    /// "FinalStage".
    /// </summary>
    void Awake()
    {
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
            int act = SaveData.actNoTemp;
            int stage = SaveData.stageNoTemp;
            SaveData.actNoTemp = -1;
            SaveData.stageNoTemp = -1;
            if (act != -1 && stage != -1)
            {
                LoadStage(GetTotalStageNo(act, stage), true);
                Music.current.PlayStageRandomBGM();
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
    /// Searches act 0 (ads) and then each act, matching stageNo against entry + 1. Unknown numbers
    /// give null with both outs set to -1.
    /// </summary>
    GameObject GetStage(int stageNo, out int actNo, out int stageIndex)
    {
        GameObject result;

        List<int> actStageList = GetActStageList(0);
        foreach (int ii in actStageList)
        {
            if ((1 + ii) == stageNo)
            {
                actNo = 0;
                stageIndex = ii;
                {
                    List<int> actList = new List<int>();
                    for (int i = 0; i < actStageList.Count; ++i)
                    {
                        actList.Add(actStageList[i]);
                    }
                    result = stageListForADS[actList[ii]];
                    return result;
                }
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
                    // The item within the stage is picked by the saved stage level, so each items
                    // list needs more entries than the highest level.
                    result = list.list[ii].items[SaveData.current.GetStageLevel()];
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
    /// Only picks the music; nothing here sets currentStage.
    /// </summary>
    public void LoadStage(int stageNo, bool selectStage = false, bool adsStage = false)
    {
        int actNo;
        int stageIndex;
        GameObject result = GetStage(stageNo, out actNo, out stageIndex);
        if (result)
        {
            if (selectStage)
            {
                Music.current.PlayStageRandomBGM();
            }
            else if (IsActLastStage(stageNo))
            {
                Music.current.PlayGimmickBGM();
            }
            else if ((stageNo != stageListForADS.Count) && ((actNo != -1) && (stageIndex % adsStageCount).Equals(adsStageCount - 1)))
            {
                Music.current.PlayGimmickBGM();
            }
            else
            {
                Music.current.PlayRandomBGM();
            }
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
            if (i == count) break;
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
            if (i == count) break;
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
            if (i == count) break;
            stageListForADSTemp.Add(stageListForADS[i]);
        }
        stageListForADS = stageListForADSTemp;
    }
    /// <summary>
    /// Returns -1 for numbers up to the ads count or in act 0; otherwise the first act from 1 up
    /// that holds the number, or 0 if none does.
    /// </summary>
    public int GetActNoByStageNo(int stageNo)
    {
        int actNo = 0;
        List<int> strageFroADS = new List<int>();
        for (int i = 0; i < stageListForADS.Count; ++i)
        {
            strageFroADS.Add(i + 1);
        }
        if (strageFroADS.Contains(stageNo))
        {
            return -1;
        }
        foreach (StageList list2 in actList[0].list)
        {
            strageFroADS.Add(list2.totalNumber);
        }
        if (strageFroADS.Contains(stageNo))
        {
            return -1;
        }
        for (int i = 1; i < actList.Length; ++i)
        {
            List<int> stageList = new List<int>();
            foreach (StageList list2 in actList[i].list)
            {
                stageList.Add(list2.totalNumber);
            }
            if (stageList.Contains(stageNo))
            {
                actNo = i;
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
    /// Act 0 gives the ads indexes 0 to n-1. Other acts give a cached list that is returned and
    /// cleared on the next call, so two calls in a row alternate between building the list and
    /// reusing it.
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
        if (actStageListTemp != null)
        {
            Debug.Log(string.Format("{0}={1}", "actStageListTempCount", actStageListTemp.Count));
            result = new List<int>();
            result.AddRange(actStageListTemp);
            actStageListTemp = null;
            return result;
        }
        actStageListTemp = new List<int>();
        result = new List<int>();
        int actIndex = actNo - 1;
        int bigStage = 0;
        if (actList.Length > actIndex)
        {
            {
                int count = actList[0].list.Count;
                if (actIndex == 0 && count == 0)
                {
                    result = null;
                    return result;
                }
                if (actIndex == 1 && count == 0)
                {
                    bigStage = 1;
                }
                else if (actIndex == 1 && count != 0)
                {
                    // Begins with the act-0 indexes 0 to count-1, then adds pairs of (next index,
                    // 0) for about half the ads count.
                    for (int i = stageListForADS.Count + 1; i < stageListForADS.Count + 1 + count; ++i)
                    {
                        actStageListTemp.Add(i - (1 + stageListForADS.Count));
                    }
                    for (int i = actStageListTemp.Count; i < actStageListTemp.Count + stageListForADS.Count; i += 2)
                    {
                        actStageListTemp.Add(i);
                        actStageListTemp.Add(0);
                    }
                }
                else
                {
                    for (int i = stageListForADS.Count + 1; i < stageListForADS.Count + 1 + count; ++i)
                    {
                        actStageListTemp.Add(i - (1 + stageListForADS.Count));
                    }
                    for (int i = actStageListTemp.Count; i < actStageListTemp.Count + stageListForADS.Count; i += 2)
                    {
                        actStageListTemp.Add(i);
                        actStageListTemp.Add(0);
                    }
                    int total = 0;
                    for (int i = 1; i < actIndex; ++i)
                    {
                        total += actList[i - 1].list.Count;
                    }
                    bigStage = total + actList[0].list.Count;
                }
            }
            {
                int index = 0;
                // Fills blocks of adsStageCount entries and, after each full block, inserts a
                // running index until the length equals this act's count plus act 0's count.
                while (actStageListTemp.Count < actList[actIndex].list.Count + actList[0].list.Count)
                {
                    for (int i = bigStage; i < bigStage + adsStageCount; ++i)
                    {
                        if (!actStageListTemp.Contains(i)) actStageListTemp.Add(i);
                        if (actStageListTemp.Count == actList[actIndex].list.Count + actList[0].list.Count) break;
                        if ((i % adsStageCount).Equals(adsStageCount - 1)) actStageListTemp.Add(index);
                        index++;
                        if (actStageListTemp.Count == actList[actIndex].list.Count + actList[0].list.Count) break;
                    }
                    bigStage += adsStageCount;
                }
                result = actStageListTemp;
            }
        }
        else
        {
            result = null;
        }
        return result;
    }

    /// <summary>
    /// Throws if the list is null or stageNo is out of range. The cache in GetActStageList makes
    /// repeated calls depend on call order.
    /// </summary>
    public int GetTotalStageNo(int actNo, int stageNo)
    {
        int result = GetActStageList(actNo)[stageNo];
        return result;
    }
}
