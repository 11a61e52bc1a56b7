// Part of the Unity engine stand-in: UnityEngine.LayerMask. The layer table is fixed: Unity's built-in layers,
// then, from 8 up, the layers this game names (Layers.Environment, Wall, Dynamic, Enemy).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        static readonly Dictionary<string, int> Layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
            { "Environment", 8 }, { "Wall", 9 }, { "Dynamic", 10 }, { "Enemy", 11 },
        };

        /// <summary>The layer's number, or -1 for a name that is not in the table.</summary>
        public static int NameToLayer(string layerName) =>
            layerName != null && Layers.TryGetValue(layerName, out int layer) ? layer : -1;
    }
}
