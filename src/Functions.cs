using System;
using System.Collections;
using UnityEngine;

public static class Functions
{
    /// <summary>
    /// Feeds update an eased (quadratic in and out) value from 0 to 1 over duration seconds; the last
    /// value is always 1.
    /// </summary>
    public static IEnumerator EaseQuadratic(Action<float> update, float duration)
    {
        for (float time = 0; time < duration; time += Time.deltaTime)
        {
            var t = time / duration;
            update(t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t));
            yield return null;
        }

        update(1);
    }

    public static bool IsTaggedEnemy(GameObject obj)
    {
        return obj.CompareTag(Tags.Enemy);
    }

    /// <summary>
    /// Shows a pooled effect at a point; it hides itself after its own time and then goes back to
    /// the pool.
    /// </summary>
    public static void PlayEffect(EffectManager.EffectType type, Vector3 position)
    {
        var effect = EffectManager.Instance.GetEffect(type);
        effect.transform.position = position;
        effect.SetActive(true);
        effect.GetComponent<Effect>().StartPlay();
    }
}
