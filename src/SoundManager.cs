using UnityEngine;

/// <summary>
/// Keeps one shared instance that survives scene loads; loop, effect and music on/off choices are
/// stored in PlayerPrefs keys "SoundNormal" and "SoundTrack" (1 = on, 0 or any other value = off,
/// missing = on).
/// </summary>
public class SoundManager : MonoBehaviour
{
    [SerializeField]
    AudioSource sourceLoopLaze;
    [SerializeField]
    AudioSource sourceLoopSlow;
    [SerializeField]
    AudioSource sourceLoopBurnFire;
    [SerializeField]
    AudioSource sourceLoopLight;

    [SerializeField]
    AudioSource musicSource;
    [SerializeField]
    AudioSource[] arrSourceSinger;
    [SerializeField]
    AudioClip[] clipMusic;

    public AudioClip clipUpLevel, clipUpComplete, clipHellFire;
    public AudioClip clipButtonTargetNearest, clipButtonTargetStrongest, clipButtonTargetWeakest, clipButtonSell;

    [SerializeField] TextMesh textButtonSoundNormal;
    [SerializeField] TextMesh textButtonSoundTrack;
    public static SoundManager instan;
    int countSound = 0;
    /// <summary>
    /// Delay in seconds between RandomSoundTrack calls; only read once by InvokeRepeating in Start,
    /// so later changes in RandomizeMusic do not change the repeat rate.
    /// </summary>
    float delayNextTrack = 23;
    /// <summary>
    /// Id of the caller that last started each loop; -10 means none yet. A Stop call with another
    /// id is ignored, so an older caller cannot cut off a newer one's loop.
    /// </summary>
    int lazeOldIndex = -10, slowOldIndex = -10, burnFireOldIndex = -10, lightOldIndex = -10;

    // Use this for initialization
    void Start()
    {
        //Singleton pattern
        if (instan == null)
        {
            instan = this;
        }
        else if (instan != this)
        {
            // A second copy destroys its GameObject; it only sets this scene's button texts, below,
            // and returns before scheduling music.
            Destroy(gameObject);
        }
        //khởi tạo sound normal và sound track
        if (StartScenePlaySoundNormal())
        {
            textButtonSoundNormal.text = "Sound On";
            PlayAllSoundLoop();
        }
        else
        {
            textButtonSoundNormal.text = "Sound Off";
        }
        if (StartScenePlaySoundTrack())
        {
            textButtonSoundTrack.text = "Music On";
        }
        else
        {
            textButtonSoundTrack.text = "Music Off";
        }
        if (instan != this)
            return;
        // First call runs at once; later calls only start a track when the music source is not
        // already playing.
        InvokeRepeating("RandomSoundTrack", 0, delayNextTrack);

        DontDestroyOnLoad(gameObject);
        // Runs only while the key is missing or 1; it is then set to 2, so sound and music are
        // forced on just once per device, overriding saved off choices.
        if (PlayerPrefs.GetInt("CheckBugSound111", 1) == 1)
        {
            PlayerPrefs.SetInt("CheckBugSound111", 2);
            OnSoundTrack();
            OnAllSoundNormal();
            textButtonSoundNormal.text = "Sound On";
            textButtonSoundTrack.text = "Music On";
        }
    }

    //Khởi tạo xem play Normal hay k
    bool StartScenePlaySoundNormal()
    {
        if (PlayerPrefs.GetInt("SoundNormal", 1) == 1) //nếu lưu là play sound
        {
            OnAllSoundNormal();
            return true;
        }
        else
        {
            OffAllSoundNormal();
            return false;
        }
    }

    //Khởi tạo xem play Track hay k
    bool StartScenePlaySoundTrack()
    {
        if (PlayerPrefs.GetInt("SoundTrack", 1) == 1) //nếu lưu là play
        {
            OnSoundTrack();
            return true;
        }
        else
        {
            OffSoundTrack();
            return false;
        }
    }

    /// <summary>
    /// Toggles effect sound and returns the new state (true = on), for the caller to update its
    /// button text.
    /// </summary>
    public bool ControlSoundNormal()
    {
        if (PlayerPrefs.GetInt("SoundNormal", 1) == 1) //nếu lưu là play sound
        {
            OffAllSoundNormal();
            return false;
        }
        else
        {
            OnAllSoundNormal();
            return true;
        }
    }

    /// <summary>
    /// Toggles music and returns the new state (true = on).
    /// </summary>
    public bool ControlSoundTrack()
    {
        if (PlayerPrefs.GetInt("SoundTrack", 1) == 1) //nếu lưu là play
        {
            OffSoundTrack();
            return false;
        }
        else
        {
            OnSoundTrack();
            return true;
        }
    }

    //Tắt tất cả sound normal và lưu lại để khi qua màn hình mới cũng mất dado
    void OffAllSoundNormal()
    {
        // Clearing the clips means turning sound back on does not resume old loops; callers must
        // call Play...Loop again.
        PlayerPrefs.SetInt("SoundNormal", 0);
        sourceLoopBurnFire.enabled = false;
        sourceLoopBurnFire.clip = null;
        sourceLoopLaze.enabled = false;
        sourceLoopLaze.clip = null;
        sourceLoopSlow.enabled = false;
        sourceLoopSlow.clip = null;
        sourceLoopLight.enabled = false;
        sourceLoopLight.clip = null;
        foreach (AudioSource item in arrSourceSinger)
        {
            item.enabled = false;
        }
    }
    //mở tất cả sound normal và lưu lại để khi qua màn hình mới cũng mất dado
    void OnAllSoundNormal()
    {
        PlayerPrefs.SetInt("SoundNormal", 1);

        sourceLoopBurnFire.enabled = true;
        sourceLoopLaze.enabled = true;
        sourceLoopSlow.enabled = true;
        sourceLoopLight.enabled = true;
        foreach (AudioSource item in arrSourceSinger)
        {
            item.enabled = true;
        }
    }
    public bool CheckOffSoundNormal()
    {
        if (PlayerPrefs.GetInt("SoundNormal", 1) == 0)//Nếu tắt tất cả sound normal
        {
            return true;
        }
        return false;
    }
    //Mở sound track và lưu lại để khi qua màn hình mới cũng mất data
    void OnSoundTrack()
    {
        // Music is muted by volume rather than stopped, so RandomizeMusic keeps rotating tracks
        // while music is off.
        PlayerPrefs.SetInt("SoundTrack", 1);
        musicSource.volume = 1f;
    }
    //Tắt sound track và lưu lại để khi qua màn hình mới cũng mất data
    void OffSoundTrack()
    {
        PlayerPrefs.SetInt("SoundTrack", 0);
        musicSource.volume = 0f;
    }

    //Phát ngẫu nhiên một bản nhạc nền
    void RandomSoundTrack()
    {
        RandomizeMusic(clipMusic);
    }

    public void StopAllSoundLoop()
    {
        sourceLoopBurnFire.Stop();
        sourceLoopLaze.Stop();
        sourceLoopSlow.Stop();
        sourceLoopLight.Stop();
    }

    public void PlayAllSoundLoop()
    {
        sourceLoopBurnFire.Play();
        sourceLoopLaze.Play();
        sourceLoopSlow.Play();
        sourceLoopLight.Play();
        sourceLoopBurnFire.volume = 1;
        sourceLoopLaze.volume = 1;
        sourceLoopSlow.volume = 1;
        // Volume is set after Play; with the clips cleared by OffAllSoundNormal, these sources
        // have nothing to play until a Play...Loop call assigns one.
        sourceLoopLight.volume = 1;
    }
    //laser
    public void PlayLazeLoop(AudioClip clip, int id)
    {
        if (CheckOffSoundNormal()) return;
        lazeOldIndex = id;
        sourceLoopLaze.clip = clip;
        sourceLoopLaze.Play();
    }
    //laser
    public void StopLazeLoop(AudioClip clip, int id)
    {
        // Also ignored while sound is off; OffAllSoundNormal has already stopped and cleared the
        // source.
        if (CheckOffSoundNormal() || lazeOldIndex != id) return;
        sourceLoopLaze.Stop();
        sourceLoopLaze.clip = null;

    }
    //slow
    public void PlaySlowLoop(AudioClip clip, int id)
    {
        if (CheckOffSoundNormal()) return;
        slowOldIndex = id;
        sourceLoopSlow.clip = clip;
        sourceLoopSlow.Play();
    }
    //slow
    public void StopSlowLoop(AudioClip clip, int id)
    {
        if (CheckOffSoundNormal() || slowOldIndex != id) return;
        sourceLoopSlow.Stop();
        sourceLoopSlow.clip = null;
    }
    //burnFire
    public void PlayBurnFireLoop(AudioClip clip, int id)
    {
        if (CheckOffSoundNormal()) return;
        burnFireOldIndex = id;
        sourceLoopBurnFire.clip = clip;
        sourceLoopBurnFire.Play();
    }
    //burnFire
    public void StopBurnFireLoop(AudioClip clip, int id)
    {
        if (CheckOffSoundNormal() || id != burnFireOldIndex) return;
        sourceLoopBurnFire.Stop();
        sourceLoopBurnFire.clip = null;
    }
    //light
    public void PlayLightLoop(AudioClip clip, int id)
    {
        if (CheckOffSoundNormal()) return;
        lightOldIndex = id;
        sourceLoopLight.clip = clip;
        sourceLoopLight.Play();
    }
    //light
    public void StopLightLoop(AudioClip clip, int id)
    {
        if (CheckOffSoundNormal() || id != lightOldIndex) return;
        sourceLoopLight.Stop();
        sourceLoopLight.clip = null;
    }
    /// <summary>
    /// Round-robin over the effect sources: each call takes the next one, wrapping to 0, and may
    /// cut off a clip still playing there. Throws if arrSourceSinger is empty.
    /// </summary>
    public void PlaySingle(AudioClip clip)
    {
        if (CheckOffSoundNormal()) return;

        if (countSound >= arrSourceSinger.Length)
        {
            countSound = 0;
        }
        arrSourceSinger[countSound].clip = clip;
        arrSourceSinger[countSound].Play();
        countSound++;
    }
    /// <summary>
    /// Plays only when the next source in turn is idle, otherwise drops the clip instead of cutting
    /// one off; isRocket is not read.
    /// </summary>
    public void PlaySingle(AudioClip clip, bool isRocket)
    {
        if (CheckOffSoundNormal()) return;
        if (countSound >= arrSourceSinger.Length)
        {
            countSound = 0;
        }
        if (!arrSourceSinger[countSound].isPlaying)
        {
            PlaySingle(clip);
        }
    }
    public void RandomizeMusic(AudioClip[] clip)
    {
        // Index in [0, clip.Length); an empty array makes clip[randomIndex] throw.
        int randomIndex = Random.Range(0, clip.Length);
        if (musicSource.isPlaying == false)
        {
            musicSource.clip = clip[randomIndex];
            // Example: a 120 s track gives delayNextTrack between 144 and 148; this value does not feed back
            // into the InvokeRepeating interval.
            delayNextTrack = Random.Range(clip[randomIndex].length + 24, clip[randomIndex].length + 28);
            musicSource.Play();
        }
    }
}
