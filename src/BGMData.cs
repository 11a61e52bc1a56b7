using System;
using UnityEngine;

/// <summary>
/// Links a music kind to one of its clips; several entries of one kind are picked at random.
/// </summary>
[Serializable]
public class BGMData
{
    public BGM_SOUND_TYPE bgmType;
    public AudioClip audioClip;
}
