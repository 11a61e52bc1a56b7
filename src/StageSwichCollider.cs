/*
 * Makes a pressable button that acts once. When a Player-tagged collider enters, Attach fires the
 * linked StageSwitch, plays the press clip and latches switchOn, so later entries are ignored
 * until Detach clears the latch. Detach plays the return clip but sends nothing to the switch.
 */
using UnityEngine;

/// <summary>
/// 따악! 밟으면 왼쪽이랑 오른쪽 문 동시에 열은니다
/// </summary>
public class StageSwichCollider : MonoBehaviour
{
    [SerializeField] private StageSwitch sw;
    [SerializeField] private bool colliderObject;
    /// <summary>
    /// This latch is set only by Attach and cleared only by Detach. Both change it only when an
    /// Animation component is present.
    /// </summary>
    bool switchOn;
    float collisionTime;
    int moveCount;

    void Start()
    {
    }

    void Update()
    {
    }

    public void OnTriggerEnter(Collider other)
    {
        // Both branches run the same tag and latch check, so colliderObject does not change the
        // outcome.
        if (colliderObject == true)
        {
            if (other.tag == "Player")
            {
                if (switchOn == false)
                    Attach();
                else
                    return;
            }
        }
        else
        {
            if (other.tag == "Player")
            {
                if (switchOn == false)
                    Attach();
                else
                    return;
            }
        }
    }


    /// <summary>
    /// 버튼을 누를 때
    /// </summary>
    public void Attach()
    {
        UnityEngine.Animation playerAnimation = GetComponent<UnityEngine.Animation>();

        if (playerAnimation != null)
        {
            UnityEngine.AnimationState animstate = playerAnimation["Switch_Button"];

            // The switch fires before the clip plays. Without an Animation component it never
            // fires and switchOn stays false, so every later entry retries and logs the warning
            // again.
            sw.SetSwitch(true);

            playerAnimation.Play("Switch_Button");

            switchOn = true;
        }
        else
        {
            Debug.LogWarning("나는 애니메이션이 없다고 스위치 문어죠~~" + gameObject + " = ");
        }
    }

    /// <summary>
    /// 버튼 
    /// </summary>
    public void Detach()
    {
        UnityEngine.Animation playerAnimation = GetComponent<UnityEngine.Animation>();

        if (playerAnimation != null)
        {
            UnityEngine.AnimationState animstate = playerAnimation["Switch_Button"];

            // Plays Switch_Return even though animstate was looked up for Switch_Button.
            playerAnimation.Play("Switch_Return");

            switchOn = false;
        }
        else
        {
            Debug.LogWarning("나는 애니메이션이 없다고 스위치 문어죠2~~" + gameObject + " = ");
        }
    }
}
