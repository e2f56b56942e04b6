/*
 * Loops the sound manager's heartbeat clip at the manager's current volume as soon as the
 * component starts, and mutes it while the application is out of focus.
 */
using UnityEngine;

[AddComponentMenu("Game/Sound/Heart Sound Source")]
[RequireComponent(typeof(AudioSource))]
public class HeartSoundSource : SoundSource {

    float focusVolume;
    void Start()
    {
        Play();
    }

    public override void Play()
    {
        var source = GetComponent<AudioSource>();

        source.volume = Singleton<SoundManager>.GetSingleton(false).GetVolume();
        source.loop = true;
        source.clip = Singleton<SoundManager>.GetSingleton(false).HeartBeat;
        source.Play();
    }

    /// <summary>
    /// A false argument means focus was lost, so the current volume is remembered and the sound
    /// muted; a true argument puts the remembered volume back.
    /// </summary>
    void OnApplicationFocus(bool pause)
    {
        if (pause)
            SetVolume(focusVolume);
        else
        {
            focusVolume = GetComponent<AudioSource>().volume;
            SetVolume(0);
        }
    }

}
