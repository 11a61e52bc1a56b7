using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 스테이지의 스위치
/// </summary>
public class StageSwitch : MonoBehaviour
{
    [SerializeField]
    List<StageSwitchTarget> SwitchTargetList;

    /// <summary>
    /// 스위치를 on 합니다
    /// </summary>
    /// <param name="on"></param>
    public void SetSwitch(bool on)
    {
        // 연결된 타겟의 스위치를 실행합니다.
        int count = SwitchTargetList.Count;
        // The count is read once, so targets added while the loop runs are not called. A null list
        // throws an exception here.
        for (int i = 0; i < count; ++i)
            SwitchTargetList[i].On();
    }
}
