using UnityEngine;

public class StageCatch : MonoBehaviour
{
    [SerializeField]
    private float force;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// A single non-impulse force along z; calling it again adds more speed.
    /// </summary>
    public void StartMove()
    {
        GetComponent<Rigidbody>().AddForce(new Vector3(0, 0, force));
    }
}
