using UnityEngine;

/// <summary>
/// Base for popups. ShowPopup runs a popup's own opening; ClosePopup closes through the popup
/// manager. Subclasses override them.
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

    public virtual void ShowPopup()
    {

    }

    public virtual void OnClosePopup()
    {

    }

    public virtual void ClosePopup()
    {
        UIManager.Instance.GetPopupManager.ClosePopup();
    }

}
