using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns off the spring on every child hinge at Start and links each child cuttable back to this
/// object.
/// </summary>
public class StageCutObject : MonoBehaviour
{
    List<HingeJoint> cutHingeList = new List<HingeJoint>();
    List<StageCuttable> cutList = new List<StageCuttable>();

    Material material;
    // Start is called before the first frame update
    void Start()
    {
        foreach (HingeJoint j in GetComponentsInChildren<HingeJoint>())
        {
            cutHingeList.Add(j);
            j.useSpring = false;
        }
        foreach (StageCuttable c in GetComponentsInChildren<StageCuttable>())
        {
            cutList.Add(c);
            c.SetBase(this);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The cut piece takes the cut material and drops (its joint goes); once every piece is cut the
    /// remaining joints go too, so the object is free.
    /// </summary>
    public void FinishCut(StageCuttable child)
    {
        if (!cutList.Remove(child))
            return;
        if (material == null)
            material = child.SetMaterialInstance();
        else
            child.SetMaterial(material);
        HingeJoint joint = child.GetComponentInChildren<HingeJoint>();
        if (joint != null)
        {
            cutHingeList.Remove(joint);
            Destroy(joint);
        }
        if (cutList.Count == 0)
        {
            foreach (HingeJoint j in cutHingeList)
                Destroy(j);
            cutHingeList.Clear();
        }
    }
}
