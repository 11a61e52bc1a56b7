using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses the lists a web throw fills, so throwing does not allocate new ones each time.
/// </summary>
public static class Pooler
{
    /// <summary>
    /// Rents the four lists of one throw and returns how many release callbacks to wait for before
    /// giving them back.
    /// </summary>
    public static int Rays(out List<Collider> colliders, out List<RaycastHit> background, out List<Enemy> enemy, out List<GameObject> moveTarget)
    {
        colliders = Pool<Collider>.Rent();
        background = Pool<RaycastHit>.Rent();
        enemy = Pool<Enemy>.Rent();
        moveTarget = Pool<GameObject>.Rent();
        return 4;
    }

    public static void Release<T>(List<T> list)
    {
        list.Clear();
        Pool<T>.free.Push(list);
    }

    /// <summary>
    /// A collider of an inactive (pooled away) object is not in play.
    /// </summary>
    public static bool IsPooling(Collider collider)
    {
        return collider.gameObject.activeInHierarchy == false;
    }

    static class Pool<T>
    {
        public static readonly Stack<List<T>> free = new Stack<List<T>>();

        public static List<T> Rent()
        {
            return free.Count > 0 ? free.Pop() : new List<T>();
        }
    }
}
