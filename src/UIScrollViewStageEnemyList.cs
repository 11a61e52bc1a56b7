using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The play screen's row of enemy icons: one per enemy of the stage, marked as each one is killed.
/// The item template's first child is the killed mark.
/// </summary>
public class UIScrollViewStageEnemyList : MonoBehaviour
{
    [SerializeField]
    private GameObject item;

    private List<GameObject> itemList = new List<GameObject>();

    private void Awake()
    {
        item.SetActive(false);
    }

    public void SetStageEnemys(int count)
    {
        foreach (GameObject old in itemList)
            Destroy(old);
        itemList.Clear();

        for (int i = 0; i < count; i++)
        {
            GameObject go = Instantiate(item, item.transform.parent);
            go.name = "enemy_" + i;
            go.SetActive(true);
            go.transform.GetChild(0).gameObject.SetActive(false);
            itemList.Add(go);
        }
    }

    public void RemoveEnemy(int index)
    {
        itemList[index].transform.GetChild(0).gameObject.SetActive(true);
    }
}
