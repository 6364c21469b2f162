/*
 * Inspector row linking a sound ID and its kind, music or effect, to the clip SoundManager plays
 * for it.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SoundInfo {
    public Enums.SoundId id;
    public Enums.SoundType type;
    public AudioClip clip;
}
