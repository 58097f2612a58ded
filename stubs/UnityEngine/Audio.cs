// A stand-in for the Unity engine: only what the game's scripts call, and the host's part.
using System;

namespace UnityEngine;

/// <summary>
/// A sound, known by its name only.
/// </summary>
public class AudioClip : Object
{
}

/// <summary>
/// The speaker: prints `sound: NAME` as each clip starts; a clip plays until Stop.
/// </summary>
public class AudioSource : Component
{
    public AudioClip clip;

    public bool isPlaying { get; private set; }

    public void Play() => Sound(clip);

    public void PlayOneShot(AudioClip oneShot) => Sound(oneShot);

    public void Stop() => isPlaying = false;

    private void Sound(AudioClip sound)
    {
        if (sound != null)
        {
            isPlaying = true;
            Console.WriteLine("sound: " + sound.name);
        }
    }
}
