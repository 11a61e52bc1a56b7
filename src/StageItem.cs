using UnityEngine;

/// <summary>
/// Item a stage can collect; itemName is set in the inspector.
/// </summary>
public class StageItem : MonoBehaviour
{
    [SerializeField]
    public string itemName;

    // Start is called before the first frame update
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The player collects it for the stage, once (then the princess holds it).
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && GetComponentInParent<Princess>() == null)
            StageManager.Instance.GetCurrentStage().AccuireItem(this);
    }
}
