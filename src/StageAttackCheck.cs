/*
 * Pushes every rigidbody found under the outline renderers when a hit-tagged collider enters the
 * trigger, at most once per collider object. An "Item01_Hit" push follows the princess's Right
 * flag, while the "Item02_Hited" to "Item04_Hited" tags first mark their parent Load component as
 * checked and always push right.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageAttackCheck : MonoBehaviour
{
    [SerializeField]
    private Vector3 force;
    [SerializeField]
    private Vector3 forceAdd;
    [SerializeField]
    private MeshRenderer[] outLines;

    List<Rigidbody> rigidBodyList = new List<Rigidbody>();
    /// <summary>
    /// Used as a set of collider objects that have already pushed; its values are always null.
    /// </summary>
    Dictionary<GameObject, GameObject> childColliderList = new Dictionary<GameObject, GameObject>();

    void Awake()
    {
        foreach (MeshRenderer outLine in outLines)
        {
            Rigidbody[] rigidbodies = outLine.GetComponentsInChildren<Rigidbody>();
            if (rigidbodies != null)
            {
                foreach (Rigidbody r in rigidbodies)
                {
                    if (r != null)
                    {
                        rigidBodyList.Add(r);
                    }
                }
            }
            else
            {
                continue;
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnTriggerEnter(Collider collider)
    {
      
        if (collider.gameObject.tag == "Item01_Hit")
        {
            Princess princess = ObjectUtil.GetComponentFromTag<Princess>("Player");
            if (princess != null)
            {
                Active(collider, princess.Right);
            }
        }
        if (collider.gameObject.tag == "Item02_Hited")
        {
            Load02 obj = collider.GetComponentInParent<Load02>();
            obj.isChecked = true;
            Active(collider, true);

           
        }
        if (collider.gameObject.tag == "Item03_Hited")
        {
            Load03 obj = collider.GetComponentInParent<Load03>();
            obj.isChecked = true;
            Active(collider, true);

           
        }
        if (collider.gameObject.tag == "Item04_Hited")
        {
            Load04 obj = collider.GetComponentInParent<Load04>();
            obj.isChecked = true;
            Active(collider, true);
        }
    }

    private void Active(Collider collider, bool isRight)
    {
        if (!childColliderList.ContainsKey(collider.gameObject))
        {
            childColliderList.Add(collider.gameObject, null);
            // Retagging to "Item" also keeps that collider from matching any tag branch here on a
            // later entry.
            collider.tag = "Item";
            foreach (Rigidbody r in rigidBodyList)
            {
              
                // The force is applied in the default force mode. With force (5, 0, 0) and
                // forceAdd (0, 2, 0), a left push is (-5, 2, 0) and a right push is (5, 2, 0).
                r.AddForce((isRight ? force : -force) + forceAdd);
            }
        }
    }
}
