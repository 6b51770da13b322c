/*
 * Plays one music source and keeps its volume in PlayerPrefs under "MusicVolume". Reading the
 * volume gives 1.0 when nothing is saved, and setting it saves and applies the value at once.
 */
using UnityEngine;
using Assets.Scripts;

public class MusicMangerSingletone : UnitySingleton<MusicMangerSingletone>
{
    private const string PrefsVolumeKey = "MusicVolume";

    public AudioSource audioSource;

    public float volume
    {
        get { return PlayerPrefs.GetFloat(PrefsVolumeKey, 1.0f); }
        set
        {
            PlayerPrefs.SetFloat(PrefsVolumeKey, value);
			Debug.Log("Value: " + value);
            audioSource.volume = value;
        }
    }

    private void Start()
    {
        audioSource.Play();
        audioSource.volume = volume;
    }
}
