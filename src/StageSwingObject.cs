/// <summary>
/// [ HouseSlide ]
/// 흔들리는 오브젝트
/// </summary>
public class StageSwingObject : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Start and Update are empty, so this component has no behaviour of its own.
    /// </summary>
    void Start()
    {
    }

    void Update()
    {
    }
}
