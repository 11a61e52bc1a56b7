using System.Collections.Generic;
using UnityEngine;

public static class ResourceUtil
{
    /// <summary>
    /// True when both lists hold the same objects in the same order (or both are null).
    /// </summary>
    public static bool ListEquals(List<GameObject> a, List<GameObject> b)
    {
        if (a == null || b == null)
            return a == b;
        if (a.Count != b.Count)
            return false;
        for (int i = 0; i < a.Count; ++i)
        {
            if (a[i] != b[i])
                return false;
        }
        return true;
    }
}
