/*
 * Stores audio clips and returns one by list index through GetClip.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundBoard : MonoBehaviour {
    public GameObject sounder;
    public List<AudioClip> sounds;
    public List<float> volume;
    public AudioClip GetClip(int num)
    {
        // An index outside the list throws.
        return sounds[num];
    }
}
