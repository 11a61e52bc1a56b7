using System;
using UnityEngine;

/// <summary>
/// One renderer of a character and what it shows; the web parts take the selected web's material.
/// </summary>
[Serializable]
public class CharacterPart
{
    public enum PartType
    {
        BODY = 0,
        WEB = 1,
    }

    public PartType Type;
    public Renderer Renderer;
}
