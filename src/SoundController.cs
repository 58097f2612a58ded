/*
 * Plays the game's sounds through two AudioSources: AudioSource for short effects and MusicSource
 * for the music. Each play method does nothing when its source or clip is unassigned.
 * GameController calls Stop on every state change, which halts both sources, before it starts the
 * music or an end clip.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
    [SerializeField] protected AudioSource AudioSource;
    [SerializeField] protected AudioSource MusicSource;

    [SerializeField] protected AudioClip QTESuccesClip;
    [SerializeField] protected AudioClip QTEFailClip;
    [SerializeField] protected AudioClip RepairSuccesClip;
    [SerializeField] protected AudioClip RepairFailClip;
    [SerializeField] protected AudioClip VictoryClip;
    [SerializeField] protected AudioClip FailClip;

    private void Start()
    {
    }

    /// <summary>
    /// Each PlayOneShot call adds the clip on AudioSource without cutting off a sound that is still
    /// playing, so effects can overlap.
    /// </summary>
    public void PlayQTESSucces()
    {
        if (AudioSource != null && QTESuccesClip != null)
        {
            AudioSource.PlayOneShot(QTESuccesClip);
        }
    }

    public void PlayQTESFail()
    {
        if (AudioSource != null && QTEFailClip != null)
        {
            AudioSource.PlayOneShot(QTEFailClip);
        }
    }

    public void PlayRepairSucces()
    {
        if (AudioSource != null && RepairSuccesClip != null)
        {
            AudioSource.PlayOneShot(RepairSuccesClip);
        }
    }

    public void PlayRepairFail()
    {
        if (AudioSource != null && RepairFailClip != null)
        {
            AudioSource.PlayOneShot(RepairFailClip);
        }
    }

    public void PlayVictory()
    {
        if (AudioSource != null && VictoryClip != null)
        {
            AudioSource.PlayOneShot(VictoryClip);
        }
    }

    public void PlayFail()
    {
        if (AudioSource != null && FailClip != null)
        {
            AudioSource.PlayOneShot(FailClip);
        }
    }

    /// <summary>
    /// Play starts the music clip from its beginning, even if it is already playing. The
    /// MusicSource's own loop setting decides whether it repeats.
    /// </summary>
    public void PlayMusic()
    {
        if (MusicSource != null)
        {
            MusicSource.Play();
        }
    }

    /// <summary>
    /// Each source is stopped only if it reports that it is playing. This one call silences both
    /// effects and music.
    /// </summary>
    public void Stop()
    {
        if (AudioSource != null)
        {
            if (AudioSource.isPlaying)
            {
                AudioSource.Stop();
            }
        }

        if (MusicSource != null)
        {
            if (MusicSource.isPlaying)
            {
                MusicSource.Stop();
            }
        }
    }
}
