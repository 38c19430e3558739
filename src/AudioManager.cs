/*
 * Plays a sound by path on the AudioSource of its own object. Awake makes the newest instance the
 * shared one and must find that source there.
 */
using UnityEngine;

/* 
 * 声音
 */
public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    private AudioSource source;

    void Awake()
    {
        instance = this;
        source = GetComponent<AudioSource>();
    }

    public void PlayClip(string path)
    {
        source.clip = new AudioClip(path);
        source.Play();
    }
}
