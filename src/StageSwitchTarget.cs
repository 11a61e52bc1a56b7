/*
 * Reacts to a switch by playing this object's Switch_Button2 clip. The clip plays at once, or,
 * when delayAddtime is positive, in a coroutine built by Delay after delayAddtime plus the length
 * of the Switch_Button clip. Subclasses override On to replace this reaction.
 */
using System;
using UnityEngine;

/// <summary>
/// 스위치에 의해 활성화되는 물체
/// </summary>
public class StageSwitchTarget : MonoBehaviour
{
    [SerializeField]
    protected float delayAddtime = 0;

    [SerializeField]
    protected bool onOnly = false;

    void Start()
    {
    }

    void Update()
    {
    }

    // ================================================================= //
    // ===         Public
    // ================================================================= //
    /// <summary>
    /// On 되었을때
    /// </summary>
    public virtual void On()
    {
        // 활성화될 때
        if (delayAddtime > 0)
        {
            float time = delayAddtime;
            Animation animation = GetComponent<Animation>();
            AnimationState animstate = animation["Switch_Button"];
            // For example, with delayAddtime 0.5 and a Switch_Button clip 1.2 long, time becomes
            // 1.7.
            time += animstate.length;

            // 일정 시간 지나서 활성화한다.
            Action todo = () =>
            {
                animation.Play("Switch_Button2");
            };
            StartCoroutine(todo.Delay(time));
        }
        else
        {
            Animation animation = GetComponent<Animation>();
            animation.Play("Switch_Button2");
        }
    }
}
