using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Per-stage controller that collects the enemies, follows collected items, limits the camera and
/// applies the stage colours.
/// </summary>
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

    List<Enemy> enemyList = new List<Enemy>();
    List<Animation> animationList = new List<Animation>();
    List<StageItem> itemListNormal = new List<StageItem>();
    List<StageItem> itemListStageClear = new List<StageItem>();
    List<StageItem> itemListGet = new List<StageItem>();

    bool accuireStuff;
    int removeCount;

    void Awake()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
        cameraController.current.dragCamera.spring = GameData.current.cameraSmoothness;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public int GetStuffNo()
    {
        int count = 0;
        return count;
    }

    /// <summary>
    /// Only direct children of the first child of enemys whose names contain "Enemy" are
    /// registered, and each is expected to carry Enemy and Animation components.
    /// </summary>
    public void StartPlay()
    {
        List<GameObject> enemyObjs = new List<GameObject>();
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
            enemy.target = ObjectUtil.GetComponentFromTag<Princess>("Player");
            animationList.Add(e.GetComponent<Animation>());
        }
        Target target = ObjectUtil.GetComponentFromTag<Target>("Target");
        if (target != null)
        {
            target.StartPlay();
        }
    }

    /// <summary>
    /// Attaches the item to the first child of the princess graphics and, once no living enemy is
    /// left, plays the damage music and then clears commands and asks for the present.
    /// </summary>
    public void AccuireItem(StageItem item)
    {
        int count;

        item.transform.parent = princess.graphics.transform.GetChild(0);
        item.transform.localPosition = new Vector3(0, 0, -0.2f);
        item.transform.localRotation = Quaternion.Euler(90, 0, 0);

        itemListGet.Add(item);
        itemListStageClear.Add(item);

        accuireStuff = true;

        GameObject platoon = enemys.transform.GetChild(0).gameObject;
        GameObject splash = ObjectUtil.FindChild(platoon, "Splash_EnemyDown_Droneend");
        count = GetEnemyCount();
        if (count == 0)
        {
            if (splash != null)
            {
                splash.SetActive(true);
            }
            StartCoroutine(Music.current.PlayDamageBGM(() =>
            {
                PlayerCommand.ClearCommand();
                StageProgress.current.RequestPresent();
            }));
        }
        else
        {
            princess.TransitionGetState();
            cameraController.current.ZoomOutHint();
        }
    }
    /// <summary>
    /// Counts only enemies not in the DED state, so removed or dead enemies never hold the stage
    /// open.
    /// </summary>
    public int GetEnemyCount()
    {
        int count = 0;
        foreach (Enemy e in enemyList)
        {
            if (e.GetState() != Enemy.State.DED)
            {
                count++;
            }
        }
        return count;
    }
    public void RemoveEnemy(Enemy enemy)
    {
        enemyList.Remove(enemy);
    }

    /// <summary>
    /// True if any normal item has been destroyed, since a destroyed Unity object compares equal to
    /// null.
    /// </summary>
    public bool IsMissStuff()
    {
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


    public void ClearStage(bool clear, bool skipStage)
    {
    }

    /// <summary>
    /// Clamps x between the two camera marker objects and also moves the princess to that edge, so
    /// calling this has a side effect beyond returning the value.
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
    /// Returns null when no living enemy is found; children without an Enemy component are skipped.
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
            if (enemy.GetState() != Enemy.State.DED)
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

    /// <summary>
    /// The material arrays are sized for renderers with seven and three sub-meshes; mat01 goes on
    /// the last slot of the first and on all slots of the second.
    /// </summary>
    public void SetColor(Material mat01, Material mat02)
    {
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
