/*
 * Serializable pairing of a prefab GameObject with its UI sprite.
 */
using System;
using UnityEngine;

[Serializable]
public class CharacterResInfo
{
    public GameObject prefab;
    public Sprite uiImage;
}
