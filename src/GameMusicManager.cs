/*
 * Plays one-shot sound effects through a shared singleton audio source, with the volume stored in
 * PlayerPrefs and applied at Start.
 */
using Assets.Scripts;
using UnityEngine;

class GameMusicManager : Assets.Scripts.UnitySingleton<GameMusicManager>
{
    public enum ClipType
    {
        GoalSound,
        BoundsHitSound,
        HitSound
    };

    public AudioSource audioSource;
    public AudioClip[] audioClips;

    /// <summary>
    /// Reads as 1 when unset; setting it writes storage and updates the live source.
    /// </summary>
    public float volume
    {
        get
        {
            return PlayerPrefs.GetFloat("SoundsVolume", 1.0f);
        }
        set
        {
            PlayerPrefs.SetFloat("SoundsVolume", value);
            audioSource.volume = value;
        }
    }

    public void Start()
    {
        audioSource.volume = volume;
    }

    public void Play(ClipType type)
    {
        // The enum value indexes audioClips, so the clips must be ordered GoalSound,
        // BoundsHitSound, HitSound.
        audioSource.PlayOneShot(audioClips[(int)type]);
    }
}
