/*
 * Swaps an intact model for a broken one the first time an object tagged "Missile" enters the
 * trigger, then flings the pieces with random impulses.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{ 
    [SerializeField]
    private GameObject normal;
    [SerializeField]
    private GameObject broken;
    [SerializeField]
    private float force;

    Rigidbody[] rigidbodies;
    bool destoryed;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    
    }
    private void OnTriggerEnter(Collider collision)
    {
        if (!destoryed && collision.transform.gameObject.tag == "Missile")
        {
            destoryed = true;
         
            normal.SetActive(false);
            broken.SetActive(true);
            // Inactive objects are skipped here, so doing the swap first means the broken pieces
            // get pushed, not the hidden model.
            foreach (Rigidbody r in GetComponentsInChildren<Rigidbody>())
            {
              
                // With force 2, x and z are each random in [-2, 2], while y is always 3.
                r.AddForce(new Vector3(Random.Range(-force, force), 3, Random.Range(-force, force)), ForceMode.Impulse);
            }
           
        }
    }
}
