/*
 * Keeps one AudioManager alive across scene loads. It gives each configured Sound its own
 * AudioSource, then plays, stops or pauses sounds looked up by name. Play only sounds when
 * SaveLoadManager.soundActive() is true. Stop and Pause ignore that setting, so they can still
 * silence sounds started earlier.
 */
using UnityEngine.Audio;
using System;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public Sound[] sounds;

    public static AudioManager instance;
    // Use this for initialization
    void Awake()
    {
        if (instance == null)
            instance = this;
        else
        {
            // A manager brought in by a later scene load destroys itself. The return keeps it from
            // adding a second set of AudioSources.
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);

        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;
        }
    }

    public void Play(string name)
    {
        // Array.Find returns the first Sound with that name, or null if none matches.
        Sound s = Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            Debug.LogWarning("Sound Null in Audiomanager");
            return;
        }
        if (SaveLoadManager.soundActive())
            s.source.Play();
    }
    public void Stop(string name)
    {
        Sound s = Array.Find(sounds, sound => sound.name == name);
        if (s == null)
            return;
        s.source.Stop();
    }
    public void Pause(string name)
    {
        Sound s = Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            Debug.LogWarning("Sound Null in Audiomanager");
            return;
        }
        s.source.Pause();
    }
}
