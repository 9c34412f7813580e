/*
 * An asset that holds clips and plays one of them, picked at random, on the given source.
 */
using UnityEngine;

public class AudioFX : ScriptableObject
{
    public AudioClip[] Clips;

    public void Play(AudioSource Source)
    {
        Source.clip = Clips[Random.Range(0, Clips.Length)];
        Source.Play();
    }
}
