using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tags its hit collider "Missile" in Awake so that Obstacle triggers react to it.
/// </summary>
public class StageBomb : MonoBehaviour
{
    [SerializeField]
    private GameObject bomb;
    [SerializeField]
    private GameObject hitCollider;
    [SerializeField]
    private GameObject effect;
    [SerializeField]
    private float power;
    [SerializeField]
    private float powerY;

    bool activation;
    List<Collider> colliders = new List<Collider>();

    void Awake()
    {
        hitCollider.gameObject.tag = "Missile";
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The player sets it off once: the bomb hides, the effect shows and the blast starts.
    /// </summary>
    public void OnTriggerEnter(Collider collider)
    {
        if (activation || collider.tag != "Player")
            return;
        activation = true;
        bomb.SetActive(false);
        effect.SetActive(true);
        hitCollider.SetActive(true);
        hitCollider.GetComponent<BombCollider>().SetForce(power, powerY);
        CameraController.Instance.Shake();
    }
}
