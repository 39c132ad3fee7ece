/*
 * Plays the welcome screen's open or close clip once through the shared SoundManager when the
 * matching parameterless method runs.
 */
using UnityEngine;

public class SoundWellComeScenePlay : MonoBehaviour
{
    [SerializeField]private AudioClip clipCloseWellCome;
    [SerializeField]private AudioClip clipOpenWellCome;

    void SoundCloseWellCome()
    {
        CallSound(clipCloseWellCome);
    }
    void SoundOpenWellCome()
    {
        CallSound(clipOpenWellCome);
    }
    void CallSound(AudioClip clip)
    {
        SoundManager.instan.PlaySingle(clip);
    }
}
