/*
 * Runs one stage. StartPlay registers the platoon's enemies and starts them, and the play ends
 * once, through ClearStage, when the last living enemy is removed or an item is taken with no
 * living enemy left. ClearStage builds the result, and on a clear of a non-ads stage it pays gold,
 * reward progress and stuff and saves the next stage through StageManager. The princess carries
 * picked-up items, and IsMissStuff reports items destroyed since Awake. Helpers clamp the camera x
 * to the stage, find the nearest living enemy and set the stage colours.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Stage : MonoBehaviour
{
    [SerializeField]
    public GameObject startPos;
    [SerializeField]
    GameObject enemys;
    [SerializeField]
    GameObject cameraLeftBottom;
    [SerializeField]
    GameObject cameraRightTop;
    [SerializeField]
    Princess princess;
    [SerializeField]
    public Vector3 StartCameraPosition;

    [SerializeField]
    public bool BossStage;

    [SerializeField]
    GameObject itemStuff;

    //color
    [SerializeField]
    GameObject ColorType01;
    [SerializeField]
    GameObject ColorType02;

    /// <summary>
    /// Filled by StartPlay and shrunk by RemoveEnemy; GetEnemyCount counts only the entries that
    /// are not dead.
    /// </summary>
    List<Enemy> enemyList = new List<Enemy>();
    List<Animation> animationList = new List<Animation>();
    /// <summary>
    /// Holds every StageItem under the stage at Awake; IsMissStuff later looks for ones that have
    /// since been destroyed.
    /// </summary>
    List<StageItem> itemListNormal = new List<StageItem>();
    List<StageItem> itemListStageClear = new List<StageItem>();
    List<StageItem> itemListGet = new List<StageItem>();

    /// <summary>
    /// Set when any item is picked up; on a clear it lets ClearStage add the stage stuff.
    /// </summary>
    bool accuireStuff;
    int removeCount;
    /// <summary>
    /// True from StartPlay until the first ClearStage, so any later ClearStage call returns at
    /// once.
    /// </summary>
    bool playing;

    void Awake()
    {
        itemListNormal.AddRange(GetComponentsInChildren<StageItem>());
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public int GetStuffNo()
    {
        int count = 0;
        // With no itemStuff the result is 0, and a negative index is raised to 0, so 0 means
        // ClearStage adds no stuff.
        if (itemStuff != null)
            count = Mathf.Max(0, CharacterResourceInfo.Instance.GetStuffIndex(itemStuff));
        return count;
    }

    /// <summary>
    /// Only direct children of the first child of enemys whose names contain "Enemy" are
    /// registered, and each is expected to carry Enemy and Animation components.
    /// The object tagged "Target" starts to slide.
    /// </summary>
    public void StartPlay()
    {
        playing = true;
        List<GameObject> enemyObjs = new List<GameObject>();
        // Only the first child of enemys is treated as the platoon; AccuireItem and
        // FindNearestEnemy read the same child.
        GameObject platoon = enemys.transform.GetChild(0).gameObject;
        for (int i = 0; i < platoon.transform.childCount; i++)
        {
            GameObject obj = platoon.transform.GetChild(i).gameObject;
            if (obj.name.Contains("Enemy"))
            {
                enemyObjs.Add(obj);
            }
        }
        foreach (GameObject e in enemyObjs)
        {
            Enemy enemy = e.GetComponent<Enemy>();
            enemyList.Add(enemy);
            // Every enemy is aimed at the Princess found on the object tagged "Player".
            enemy.target = ObjectUtil.GetComponentFromTag<Princess>("Player");
            animationList.Add(e.GetComponent<Animation>());
            enemy.StartPlay();
        }
        StageCatch target = ObjectUtil.GetComponentFromTag<StageCatch>("Target");
        if (target != null)
        {
            target.StartMove();
        }
    }

    /// <summary>
    /// Attaches the item to the first child of the princess graphics and, once no living enemy is
    /// left, plays the damage music and then clears the stage.
    /// </summary>
    public void AccuireItem(StageItem item)
    {
        int count;

        // The item is parented under the princess graphics so it moves with her, placed 0.2 back
        // on local z and turned 90 degrees about x.
        item.transform.parent = princess.graphics.transform.GetChild(0);
        item.transform.localPosition = new Vector3(0, 0, -0.2f);
        item.transform.localRotation = Quaternion.Euler(90, 0, 0);

        itemListGet.Add(item);
        itemListStageClear.Add(item);

        accuireStuff = true;

        GameObject platoon = enemys.transform.GetChild(0).gameObject;
        GameObject splash = ObjectUtil.FindChild(platoon, "Splash_EnemyDown_Droneend");
        // While living enemies remain, the princess only enters her get state; with none left,
        // ClearStage runs through ExecuteDelay using the value PlayBGMSound returns.
        count = GetEnemyCount();
        if (count == 0)
        {
            if (splash != null)
            {
                splash.SetActive(true);
            }
            this.ExecuteDelay(() =>
            {
                ClearStage(true, false);
            }, SoundManager.Instance.PlayBGMSound(BGM_SOUND_TYPE.DAMAGE));
        }
        else
        {
            princess.TransitionGetState();
        }
    }
    /// <summary>
    /// Counts only living enemies, so removed or dead enemies never hold the stage open.
    /// </summary>
    public int GetEnemyCount()
    {
        int count = 0;
        foreach (Enemy e in enemyList)
        {
            if (!e.IsDie)
            {
                count++;
            }
        }
        return count;
    }
    /// <summary>
    /// Called by a dying enemy; the last one clears the stage.
    /// </summary>
    public void RemoveEnemy(Enemy enemy)
    {
        // Because the enemy is removed first, the count below leaves it out even if its IsDie is
        // not yet set.
        enemyList.Remove(enemy);
        if (GetEnemyCount() == 0)
            ClearStage(true, false);
    }

    public bool IsMissStuff()
    {
        // Unity's == null is true for destroyed objects, so any item destroyed since Awake makes
        // this true; a picked-up item is only reparented, so it still counts as present.
        bool result = false;
        foreach(StageItem item in itemListNormal)
        {
            if (item == null)
            {
                result = true;
            }
        }
        return result;
    }


    /// <summary>
    /// Ends the play once: the player stops, the princess shows the result, a clear keeps the stage
    /// item and saves the next stage, and (unless skipped) the result is shown.
    /// </summary>
    public void ClearStage(bool clear, bool skipStage)
    {
        if (!playing)
            return;
        // Cleared before anything else, so a later call, such as the delayed one from AccuireItem,
        // does nothing.
        playing = false;
        FindObjectOfType<Player>().StopPlay(clear);
        princess.SetResult(clear);

        StageManager manager = StageManager.Instance;
        UserDataManager user = UserDataManager.Instance;
        GameResultInfo info = new GameResultInfo();
        info.clear = clear;
        info.isFirstStage = manager.GetCurrentStageNo() == 1;
        info.missStuff = IsMissStuff();
        // Gold, reward progress, stuff and the next-stage save happen only on a clear of a non-ads
        // stage.
        if (clear && !manager.IsAdsStage())
        {
            info.actClear = manager.IsActLastStage(manager.GetCurrentStageNo());
            info.rewardGold = GameConfig.Instance.StageClearGold;
            // The reward gauge runs from the stage count of the last reward to that of the next one.
            Table_StageRewardInfo reward = TableManager.Instance.GetStageRewardInfo(user.GetStageRewardIndex);
            // Only clearing the saved stage advances the reward; this check runs before
            // SaveNextStage changes PlayStage.
            if (reward != null && manager.GetCurrentStageNo() == user.PlayStage)
            {
                // Counts stages cleared over all loops: StageLoop 1 with 20 stages, on stage 5,
                // gives 25.
                int cleared = user.StageLoop * manager.GetStageCount() + manager.GetCurrentStageNo();
                List<int> rewardStages = TableManager.Instance.GetStageRewardList(0, user.GetStageRewardIndex + 1);
                int to = rewardStages[rewardStages.Count - 1];
                // The last two reward stages bound the gauge; if there is only one, from is 0.
                int from = rewardStages.Count > 1 ? rewardStages[rewardStages.Count - 2] : 0;
                info.rewardItemType = reward.itemType;
                info.rewardItemNo = reward.itemNo;
                // With reward stages [10, 30] and cleared 25, current is (25-1-10)/20 = 0.7, the
                // progress before this clear, add is 1/20 = 0.05, and since 25 < 30 only the step
                // grows.
                info.rewardProgressCurrent = (float)(cleared - 1 - from) / (to - from);
                info.rewardProgressAdd = 1f / (to - from);
                info.rewardComplete = cleared >= to;
                if (info.rewardComplete)
                    user.IncStageRewardIndex();
                else
                    user.IncStageRewardStep();
            }
            if (accuireStuff && GetStuffNo() != 0)
                user.AddStageStuff(GetStuffNo());
            manager.SaveNextStage();
        }
        // With skipStage the result screen is not shown, but all the state changes above still
        // happen.
        if (!skipStage)
            UIManager.Instance.GetPlayUI.ShowResult(info);
    }

    /// <summary>
    /// Clamps x between the x of the two marker objects and moves the princess's x to the same
    /// bound; y and z pass through. With min -5 and pos.x -7, the returned x is -5.
    /// </summary>
    public Vector3 CheckCameraRange(Vector3 pos)
    {
        float min = cameraLeftBottom.transform.position.x;
        if (min > pos.x)
        {
            pos.x = min;
            princess.transform.position = new Vector3(min, princess.transform.position.y, princess.transform.position.z);
        }

        float max = cameraRightTop.transform.position.x;
        if (max < pos.x)
        {
            pos.x = max;
            princess.transform.position = new Vector3(max, princess.transform.position.y, princess.transform.position.z);
        }
        return pos;
    }

    /// <summary>
    /// Scans the platoon children rather than enemyList and skips non-enemies and dead ones. The
    /// strict &gt; keeps the first of equal distances, and the result is null when no living enemy
    /// is found.
    /// </summary>
    public Enemy FindNearestEnemy(Vector3 pos)
    {
        Enemy result = null;
        float nearestDistance = 0;
        GameObject platoon = enemys.transform.GetChild(0).gameObject;
        for (int i = 0; i < platoon.transform.childCount; i++)
        {
            Enemy enemy = platoon.transform.GetChild(i).gameObject.GetComponent<Enemy>();
            if (enemy == null)
            {
                continue;
            }
            if (!enemy.IsDie)
            {
                float distance = Vector3.Distance(pos, enemy.transform.position);
                if (result == null || nearestDistance > distance)
                {
                    nearestDistance = distance;
                    result = enemy;
                }
            }
        }
        return result;
    }

    public void SetColor(Material mat01, Material mat02)
    {
        // Assigning the arrays replaces every slot: ColorType01 gets mat02 in its first six and
        // mat01 in the seventh, and ColorType02 gets mat01 in all three.
        ColorType01.GetComponent<Renderer>().materials = new Material[]
          {
            mat02,
            mat02,
            mat02,
            mat02,
            mat02,
            mat02,
            mat01
          };
        ColorType02.GetComponent<Renderer>().materials = new Material[]
          {
            mat01,
            mat01,
            mat01
          };
    }
}
