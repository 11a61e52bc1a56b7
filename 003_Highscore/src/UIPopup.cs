using UnityEngine;

/// <summary>
/// Base for popups. Subclasses override the close hooks, which do nothing here.
/// </summary>
public class UIPopup : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public virtual void OnClosePopup()
    {

    }

    public virtual void ClosePopup()
    {

    }

}
