/*
 * Persistent sound-effects player: the first instance survives scene loads and later copies
 * destroy themselves. Each Play method fires its clip through one shared AudioSource with
 * PlayOneShot, so effects can overlap. SetVolume stores the effects volume, applies it to that
 * source and to every SoundSource in the scene, and the value is saved and loaded under its own
 * key.
 */
using UnityEngine;

public class SoundManager : Singleton<SoundManager>, ISaveableObject, ISaveable<SoundManager.SaveData>
{
    public class SaveData
    {
        public float soundVolume = 0.5f;
    }

    [SerializeField]
    AudioClip cBankAppear;
    [SerializeField]
    AudioClip cBankDisappear;
    [SerializeField]
    AudioClip cDoorOpen;
    [SerializeField]
    AudioClip cHeartBeat;
    [SerializeField]
    AudioClip cLevelUp;
    [SerializeField]
    AudioClip cObjectHit;
    [SerializeField]
    AudioClip cObjectMiss;
    [SerializeField]
    AudioClip cPanelAppear;
    [SerializeField]
    AudioClip cPanelDisappear;
    [SerializeField]
    AudioClip cWindowAppear;
    [SerializeField]
    AudioClip cWindowDisappear;
    [SerializeField]
    AudioClip cQuestFinish;

    /// <summary>
    /// Only these two clips are exposed, for components that play them on their own sources, such
    /// as the looping heartbeat.
    /// </summary>
    public AudioClip HeartBeat { get { return cHeartBeat; } }
    public AudioClip DoorOpen { get { return cDoorOpen; } }

    float volume;
    AudioSource source;
    float focusVolume;

    /// <summary>
    /// Static, so every later SoundManager finds it set and destroys itself.
    /// </summary>
    static bool started = false;

    public float GetVolume()
    {
        return volume;
    }

    void Awake()
    {
        if (!started)
        {
            started = true;
            DontDestroyOnLoad(gameObject);

            this.source = GetComponent<AudioSource>();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Stores the volume, then applies it to the shared source and to every SoundSource found in
    /// the scene.
    /// </summary>
    public void SetVolume(float v)
    {
        this.volume = v;

        if (!source)
            source = GetComponent<AudioSource>();

        source.volume = v;

        foreach (SoundSource soundObject in SceneUtils.FindObjectsOfType<SoundSource>())
            soundObject.SetVolume(v);
    }

    /// <summary>
    /// Focus lost (false argument): remember the volume and mute; a true argument restores it.
    /// </summary>
    void OnApplicationFocus(bool pause)
    {
            if (pause)
                SetVolume(focusVolume);
            else
            {
                focusVolume = volume;
                SetVolume(0);
            }
    }

    /// <summary>
    /// PlayOneShot plays over anything already sounding on the source without replacing its clip,
    /// at the source's current volume.
    /// </summary>
    public void PlayBankAppear()
    {
        GetSource().PlayOneShot(cBankAppear);
    }

    public void PlayBankDisappear()
    {
        GetSource().PlayOneShot(cBankDisappear);
    }

    public void PlayDoorOpen()
    {
        GetSource().PlayOneShot(cDoorOpen);
    }

    public void PlayLevelUp()
    {
        GetSource().PlayOneShot(cLevelUp);
    }

    //===============================
    // Object hit
    public void PlayObjectHit()
    {
        GetSource().PlayOneShot(cObjectHit);
    }

    //===============================
    // Object miss
    public void PlayObjectMiss()
    {
        GetSource().PlayOneShot(cObjectMiss);
    }


    public void PlayPanelAppear()
    {
        GetSource().PlayOneShot(cPanelAppear);
    }

    public void PlayPanelDisappear()
    {
        GetSource().PlayOneShot(cPanelDisappear);
    }

    public void PlayWindowAppear()
    {
        GetSource().PlayOneShot(cWindowAppear);
    }

    public void PlayWindowDisappear()
    {
        GetSource().PlayOneShot(cWindowDisappear);
    }

    public void PlayQuestFinish()
    {
        GetSource().PlayOneShot(cQuestFinish);
    }

    /// <summary>
    /// Reads the cached source directly, so Awake or an earlier GetSource call must already have
    /// set it.
    /// </summary>
    public void Stop()
    {
        if(source.isPlaying)
            GetSource().Stop();
    }

    private AudioSource GetSource()
    {
        if (!source)
            source = GetComponent<AudioSource>();
        return source;
    }

    public SaveData GetSaveable()
    {
        return new SaveData() { soundVolume = volume };
    }

    public void Save()
    {
        SaveManager.Save(this);
    }

    /// <summary>
    /// Without saved data the volume falls back to 0.5.
    /// </summary>
    public void Load()
    {
        var data=SaveManager.Load(this);
        if (data != null)
        {
            SetVolume(data.soundVolume);
        }
        else
        {
            SetVolume(0.5f);
        }
    }

    public string GetSaveKey()
    {
        return "SOUND_MANAGER";
    }
}
