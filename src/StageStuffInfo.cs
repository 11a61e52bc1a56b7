/*
 * Serializable pairing of a prefab with its UI sprite, like CharacterResInfo.
 */
using System;
using UnityEngine;

[Serializable]
public class StageStuffInfo
{
    public GameObject prefab;
    public Sprite uiImage;
}
