/*
 * A switch target that also plays Switch_Button2 on On. With a positive delayAddtime it schedules
 * the clip through Delay(5f), so delayAddtime and the summed time do not set the wait.
 */
using System;
using UnityEngine;


/// <summary>
/// 스위치에 의해 활성화되는 물체 ( 화살 )
/// </summary>
public class StageSwitchTargetArrow : StageSwitchTarget
{
    [SerializeField] private GameObject arrow;
    [SerializeField] private GameObject fireEffect;
    [SerializeField] private int amount;

    private GameObject arrowNext;

    private void Awake()
    {

    }

    public override void On()
    {
        // delayAddtime only chooses the path here. Values of 0.1 and 10 both lead to the same
        // fixed 5f delay.
        if (delayAddtime > 0)
        {
            float time = 5f;
            Animation animation = GetComponent<Animation>();
            AnimationState animstate = animation["Switch_Button"];
            time += animstate.length;

            Action todo = () =>
            {
                animation.Play("Switch_Button2");
            };

            StartCoroutine(todo?.Delay(5f));
        }
        else
        {
            Animation animation = GetComponent<Animation>();
            animation.Play("Switch_Button2");
        }
    }
}
