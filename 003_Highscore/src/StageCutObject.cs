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

    public void FinishCut(StageCuttable child)
    {
    }
}
