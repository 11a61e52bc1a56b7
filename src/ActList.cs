/*
 * Serializable holder for a show flag and a list of StageList entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ActList
{
    public bool show;
    public List<StageList> list = new List<StageList>();
}
