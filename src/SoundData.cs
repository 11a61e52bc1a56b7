/*
 * Serializable settings for one sound: type, clip, volume, auto-stop and loop.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundData
{
    public SoundType soundType;
    public AudioClip audioClip;
    public float volume;
    public bool autoStop;
    public bool loop;
}
