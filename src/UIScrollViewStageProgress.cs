using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The lobby's progress toward the next stage reward: one mark per stage, lit up to the current step.
/// </summary>
public class UIScrollViewStageProgress : MonoBehaviour
{
    [SerializeField] private Text text_Progress;
    [SerializeField] private GameObject[] steps;

    public void SetProgress(int step, int count)
    {
        text_Progress.text = string.Format("{0}/{1}", step, count);
        for (int i = 0; i < steps.Length; i++)
            steps[i].SetActive(i < count && i < step);
    }
}
