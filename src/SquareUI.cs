using System.Collections;
using UnityEngine;

/// <summary>
/// On the main camera: moves its orthographic size to a new value over changeTime seconds (the boss
/// intro widens the view this way).
/// </summary>
public class SquareUI : MonoBehaviour
{
    [SerializeField]
    private float changeTime = 0.5f;

    private Coroutine changing;

    public void CameraOrthoSizeChanging(float size)
    {
        if (changing != null)
            StopCoroutine(changing);
        changing = StartCoroutine(Changing(GetComponent<Camera>(), size));
    }

    private IEnumerator Changing(Camera target, float size)
    {
        float start = target.orthographicSize;
        for (float time = 0f; time < changeTime; time += Time.deltaTime)
        {
            target.orthographicSize = Mathf.Lerp(start, size, time / changeTime);
            yield return null;
        }
        target.orthographicSize = size;
        changing = null;
    }
}
