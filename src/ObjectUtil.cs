using UnityEngine;

public static class ObjectUtil
{
    /// <summary>
    /// The T of the first active object with the tag that has one; null when none has.
    /// </summary>
    public static T GetComponentFromTag<T>(string tag) where T : Component
    {
        foreach (GameObject obj in GameObject.FindGameObjectsWithTag(tag))
        {
            T component = obj.GetComponent<T>();
            if (component != null)
                return component;
        }
        return null;
    }

    /// <summary>
    /// The first descendant of parent with the name, searched depth first; null when none.
    /// </summary>
    public static GameObject FindChild(GameObject parent, string name)
    {
        foreach (Transform child in parent.transform)
        {
            if (child.name == name)
                return child.gameObject;
            GameObject found = FindChild(child.gameObject, name);
            if (found != null)
                return found;
        }
        return null;
    }

    /// <summary>
    /// Breaks a wall once: its intact model hides and each of its pieces is pushed away from the
    /// collider that broke it.
    /// </summary>
    public static void Break(GameObject normal, Rigidbody[] pieces, Collider other, float force, float forceAdd)
    {
        if (!normal.activeSelf)
            return;
        normal.SetActive(false);
        foreach (Rigidbody r in pieces)
        {
            Vector3 dir = (r.transform.position - other.transform.position).normalized;
            r.isKinematic = false;
            r.AddForce(dir * (force + Random.Range(0f, forceAdd)), ForceMode.Impulse);
        }
    }
}
