/*
 * Keeps a scene's own AudioSource at the music manager's volume: the volume is copied when the
 * component is enabled and updated whenever the manager's SetVolume runs.
 */
using UnityEngine;

public class MusicSource : MonoBehaviour {

    void OnEnable()
    {
        if(MusicManager.GetSingleton(false))
            GetComponent<AudioSource>().volume = MusicManager.GetSingleton(false).GetVolume();
    }

    public void SetVolume(float v)
    {
        GetComponent<AudioSource>().volume = v;
    }
}
