using UnityEngine;

/// <summary>
/// Plays the Menu's sounds on the AudioSource beside it, unless effect sound is saved off
/// (SoundManager's "SoundNormal" key at 0).
/// </summary>
public class SoundSceneBegin : MonoBehaviour
{
    public static SoundSceneBegin instan;
    AudioSource audioSource;

    void Awake()
    {
        if (instan == null)
        {
            instan = this;
        }
        audioSource = GetComponent<AudioSource>();
    }

    public void PlaySingle(AudioClip clip)
    {
        if (PlayerPrefs.GetInt("SoundNormal", 1) == 0)
        {
            return;
        }
        audioSource.clip = clip;
        audioSource.Play();
    }
}
