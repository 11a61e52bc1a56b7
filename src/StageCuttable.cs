/*
 * A cuttable piece that, when hit by a collider tagged Item01_Hit to Item04_Hit, turns off the
 * spring of the first hinge joint in its children and reports itself to the StageCutObject that
 * registered it through SetBase.
 */
using UnityEngine;

public class StageCuttable : MonoBehaviour
{
    [SerializeField]
    private HingeJoint joint;
    [SerializeField]
    private MeshRenderer renderer;

    StageCutObject parent;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetBase(StageCutObject p)
    {
        parent = p;
    }

    public Material SetMaterialInstance()
    {
        // Makes a new material from the renderer's and returns it, so StageCutObject can give the
        // same one to later pieces through SetMaterial.
        Material result = Instantiate<Material>(renderer.material);
        renderer.material = result;
        return result;
    }
    public void SetMaterial(Material mat)
    {
        renderer.material = mat;
    }
    public void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "Item01_Hit" ||
           collider.gameObject.tag == "Item02_Hit" ||
           collider.gameObject.tag == "Item03_Hit" ||
           collider.gameObject.tag == "Item04_Hit")
        {
            {
                HingeJoint joint = GetComponentInChildren<HingeJoint>();
                if (joint != null)
                {
                    joint.useSpring = false;
                }
            }
            if (parent != null)
                parent.FinishCut(this);
        }
    }
}
