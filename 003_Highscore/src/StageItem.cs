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
}
