/*
 * Keeps a pool of inactive effect instances for each effect type, copied from the prefabs in
 * EffectList, where a prefab's slot is its enum value. InitEffect must run first: it creates the
 * dictionary, checks each prefab's stored type against its slot and fills each good slot with five
 * instances. GetEffect takes from the front of a list and makes a new instance when the list is
 * empty. ReturnEffect deactivates an instance and appends it to its list again.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class EffectManager : MonoBehaviourSingleton<EffectManager>
{
    [SerializeField] GameObject[] EffectList = null;
    /// <summary>
    /// Null until InitEffect runs; a type whose prefab failed the check there gets no entry.
    /// </summary>
    private Dictionary<EffectManager.EffectType, List<GameObject>> EffectPool = null;

    /// <summary>
    /// The values double as indices into EffectList, so Hit's prefab sits at 0 and BulletHit's at
    /// 4.
    /// </summary>
    public enum EffectType
    {
        None = -1,

        Hit = 0,
        Blood = 1,
        GetItem = 2,
        Immortal = 3,
        BulletHit = 4,
    }

    private void Start()
    {
        
    }

    private void Update()
    {
        
    }

    public void InitEffect()
    {
        // None (-1) has no prefab, so it is left out of the count and the loop runs Hit to BulletHit.
        int count = Enum.GetValues(typeof(EffectManager.EffectType)).Length - 1;
        
        this.EffectPool = new Dictionary<EffectManager.EffectType, List<GameObject>>
        { 
        };

        // With six enum values count is 6 - 1 = 5, so i runs 0 to 4.
        for (int i = 0; i < count; i++)
        {
            EffectManager.EffectType effectType = ((EffectManager.EffectType)i);
            var item    = EffectList[i].GetComponent<Effect>();
            var type    = item.GetEffectType();
            
            // A mismatched prefab is logged and skipped, so its type gets no pool list.
            if (type != effectType)
            {
                Debug.LogError("EffectType this Different");
                continue;
            }
            this.EffectPool.Add(effectType, new List<GameObject>());

            // Here type equals effectType, so this is the same prefab as EffectList[i].
            CreateEffect(EffectList[(int)type], 5);
        }        
    }

    /// <summary>
    /// Returns the prefab itself, not a pooled instance; None (-1) is outside the array.
    /// </summary>
    public GameObject GetEffectObject(EffectManager.EffectType type)
    {
        return EffectList[(int)type];
    }

    /// <summary>
    /// The list is chosen by the prefab's own Effect type, so its dictionary key must already
    /// exist.
    /// </summary>
    private void CreateEffect(GameObject effectObj, int count)
    {
        var item        = effectObj.GetComponent<Effect>();
        var effType     = item.GetEffectType();

        int createCount = count;
        for (int i = 0; i < createCount; i++)
        {
            var createEffect = GameObject.Instantiate(effectObj);
            createEffect.gameObject.SetActive(false);
            this.EffectPool[effType].Add(createEffect);
        }
    }



    public GameObject GetEffect(EffectManager.EffectType type)
    {
        var poolCount = this.EffectPool[type].Count;
        // An empty list gets one new instance so that index 0 exists below.
        if (poolCount <= 0)
        {
            var index = (int)type;
            CreateEffect(EffectList[index], 1);
        }

        var res = this.EffectPool[type][0];
        // A pooled object destroyed by Unity compares equal to null. It is dropped from the pool and
        // the next one is taken.
        if (res == null)
        {
            this.EffectPool[type].RemoveAt(0);
            // Repeats until a live instance turns up or the list empties and a new one is made.
            return GetEffect(type);
        }

        // The caller now owns the instance, which is still inactive and must be activated by the
        // caller.
        this.EffectPool[type].RemoveAt(0);

        return res;
    }

    /// <summary>
    /// The list is found from the instance's own Effect type; nothing checks for duplicates, so
    /// returning one object twice adds it twice.
    /// </summary>
    public void ReturnEffect(GameObject effect)
    {
        effect.SetActive(false);
        var effType = effect.GetComponent<Effect>().GetEffectType();
        this.EffectPool[effType].Add(effect);
    }





}
