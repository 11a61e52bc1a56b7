using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One stage of an act: its number across the acts (set by StageManager.Awake, from 1) and its
/// variants, of which the saved level picks one.
/// </summary>
[Serializable]
public class StageList
{
    public int totalNumber;
    public List<GameObject> items = new List<GameObject>();
}
