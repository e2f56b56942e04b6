/*
 * Plays looping background music chosen by the current scene's location type, and keeps a single
 * instance alive across scene loads. The first instance survives loading and later copies destroy
 * themselves in Awake. After each level load, either at once or once the game controller reports
 * it is initialized, ChangeMusic picks a clip and restarts playback only when the location calls
 * for a different track. Volume set here is pushed to every MusicSource in the scene and is saved
 * and loaded under this object's own key.
 */
using Veltafen.DataResources;
using System.Collections;
using UnityEngine;

[AddComponentMenu("Game/Sound/Music Manager")]
[RequireComponent(typeof(AudioSource))]
/// <summary>
/// Управляет проигрыванием фоновой музыки.
/// </summary>
public class MusicManager : Singleton<MusicManager>, ISaveableObject, ISaveable<MusicManager.SaveData>
{
    /// <summary>
    /// Records which track is playing; none makes the next ChangeMusic call start a clip whatever
    /// the current track is.
    /// </summary>
    public enum CurrentMusicType
    {
        loader,
        hallway,
        search,
        none
    }

    [SerializeField]
    AudioClip loaderClip;
    [SerializeField]
    AudioClip hallwayClip;
    [SerializeField]
    AudioClip searchClip;

    AudioSource source;

    int clipIndex = 0;

    CurrentMusicType musicType = CurrentMusicType.none;
    float volume;
    float savedVolume;
    float focusVolume;

    public float GetVolume()
    {
        return volume;
    }

    /// <summary>
    /// Static, so it survives scene reloads: the first MusicManager to wake sets it, and every
    /// later one sees it set and is destroyed.
    /// </summary>
    static bool started = false;
    
    /// <summary>
    /// Remembers the current volume and mutes the music; RestoreVolume undoes this and also rewinds
    /// the clip to its start before unmuting.
    /// </summary>
    public void SaveAndResetVolume()
    {
        Debug.Log("saved volume: "+GetVolume());
        savedVolume = GetVolume();
        SetVolume(0);
        Debug.Log("Set volume to 0 in MusicManager.SaveAndResetVolume()");
    }
    
    public void RestoreVolume()
    {
        GetSource().time = 0;
        SetVolume(savedVolume);
        Debug.Log("Set volume to "+savedVolume+" in MusicManager.RestoreVolume()");
    }

    void Awake()
    {
            if (!started)
            {
                started = true;
                DontDestroyOnLoad(gameObject);
                this.source = GetComponent<AudioSource>();
                StopAllCoroutines();
                // Waits for the game controller before the first track is picked, because
                // ChangeMusic reads scene and location data.
                StartCoroutine(CorChangeMusic());
            }
            else
            {
                Destroy(gameObject);
            }
    }

    void OnApplicationFocus(bool pause)
    {
            if (pause)
                SetVolume(focusVolume);
            else
            {
                // Focus lost (false argument): store the volume and mute; the true branch restores
                // the stored value.
                focusVolume = volume;
                SetVolume(0);
            }
    }

    /// <summary>
    /// If the game is already initialized the track is chosen at once; otherwise any running wait
    /// is stopped and a fresh one started, so only one coroutine polls.
    /// </summary>
    void OnLevelWasLoaded(int lvl)
    {
            if (Singleton<GameController>.GetSingleton(false).GameInitialized)
            {
                ChangeMusic();
            }
            else
            {
                StopAllCoroutines();
                StartCoroutine(CorChangeMusic());
            }
    }

    IEnumerator CorChangeMusic()
    {
        while (!Singleton<GameController>.GetSingleton(false).GameInitialized)
        {
            // Polls every 0.1 s instead of every frame until initialization finishes.
            yield return new WaitForSeconds(0.1f);
        }

        ChangeMusic();
    }

    void ChangeMusic()
    {

        // A new clip starts only when nothing has played yet or the location needs another track;
        // root shares the hallway track, so going from hallway to root keeps the music running.
        // For any other location type the current track is kept.
        LocationType locType = Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton(false).GetSceneId());

        // Выбор нового трека
        if (musicType == CurrentMusicType.none
            || (locType == LocationType.hallway && musicType != CurrentMusicType.hallway || (locType == LocationType.loader && musicType != CurrentMusicType.loader || ((locType == LocationType.root && musicType!=CurrentMusicType.hallway) || (locType == LocationType.search && musicType != CurrentMusicType.search)))))
        {
            // Stopped before the clip is swapped so the new track starts from the beginning.
            GetSource().Stop();

            switch (locType)
            {
                case LocationType.loader:
                    musicType = CurrentMusicType.loader;
                    GetSource().clip = loaderClip;
                    GetSource().loop = true;
                    GetSource().Play();
                    break;
                case LocationType.hallway:
                case LocationType.root:
                    musicType = CurrentMusicType.hallway;
                    GetSource().clip = hallwayClip;
                    GetSource().loop = true;
                    GetSource().Play();
                    break;
                case LocationType.search:
                    musicType = CurrentMusicType.search;
                    GetSource().clip = searchClip;
                    GetSource().loop = true;
                    GetSource().Play();
                    break;
            }
        }
    }

    /// <summary>
    /// Fetches the AudioSource on first use if none has been cached yet.
    /// </summary>
    private AudioSource GetSource()
    {
        if (!source)
            source = GetComponent<AudioSource>();
        return source;
    }

    /// <summary>
    /// Stores the volume and applies it both to this source and to every MusicSource found in the
    /// scene, so scene-local music follows the global setting.
    /// </summary>
    public void SetVolume(float v)
    {
        volume = v;
        if (!source)
            source = GetComponent<AudioSource>();
        source.volume = v;

        foreach (MusicSource ms in SceneUtils.FindObjectsOfType<MusicSource>())
            ms.SetVolume(volume);
    }

    public SaveData GetSaveable()
    {
        // Only the volume is persisted.
        return new SaveData() {musicVolume=volume};
    }

    public class SaveData
    {
        public float musicVolume = 0.5f;
    }

    public void Save()
    {
        SaveManager.Save<SaveData>(this);
    }

    /// <summary>
    /// Without saved data the volume falls back to 0.5, the same as the SaveData field default.
    /// </summary>
    public void Load()
    {
        var data=SaveManager.Load(this);
        if (data != null)
        {
            SetVolume(data.musicVolume);
        }
        else
        {
            SetVolume(0.5f);
        }
    }

    /// <summary>
    /// Fixed key for this object's data in SaveManager; the sound manager uses a different key.
    /// </summary>
    public string GetSaveKey()
    {
        return "MUSIC_MANAGER";
    }
}
