using UnityEngine;

/// <summary>
/// 스위치에 의해 활성화되는 물체 ( 끄기 )
/// </summary>
public class StageSwitchTargetDeActive : StageSwitchTarget
{
    [SerializeField] private GameObject target;

    void Start()
    {
    }

    void Update()
    {
    }

    public override void On()
    {
        // Overrides the base On completely, so no animation plays and the delay is ignored.
        // Calling it again keeps the target inactive.
        target.SetActive(false);
    }
}
