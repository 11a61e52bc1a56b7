/*
 * Abstract MonoBehaviour whose subclasses implement Excute for a given follower GameObject.
 */
using UnityEngine;

public abstract class BezierPointExcute : MonoBehaviour
{
    public abstract void Excute(GameObject follower);
}
