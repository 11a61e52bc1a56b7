/*
 * Pooled visual effect that records its effect type and, once played, hands itself back to the
 * EffectManager pool after selfDestroyTime seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Effect : MonoBehaviour
{
    [SerializeField] EffectManager.EffectType effectType;
    [SerializeField] float selfDestroyTime;
    [SerializeField] bool hide;

    private void Start()
    {
        
    }

    private void Update()
    {
        
    }

    private void OnEnable()
    {
        
    }

    public EffectManager.EffectType GetEffectType()
    {
        return effectType;
    }

    /// <summary>
    /// If the object is deactivated before the delay ends, Unity stops this coroutine and the
    /// object is not returned.
    /// </summary>
    private IEnumerator WaitDestroy(float time)
    {
        yield return new WaitForSeconds(time);
        // Hides the object and puts it back into the pool.
        EffectManager.Instance.ReturnEffect(this.gameObject);
    }

    public void SetEffectType(EffectManager.EffectType type)
    {
        effectType = type;
    }

    /// <summary>
    /// With destroyAuto false no timer starts, so the effect stays out of the pool until something
    /// calls ReturnEffect for it.
    /// </summary>
    public void StartPlay(bool destroyAuto = true)
    {
        if (destroyAuto == true)
        {
            StartCoroutine(WaitDestroy(selfDestroyTime));
        }
    }





}
