/*
 * Relays calls to the linked Item7's FinishGun, shakes the main camera's VibrateCamera with a
 * value of 40, and plays clipItem7.
 */
using UnityEngine;

public class Item7FinishGun : MonoBehaviour
{
    [SerializeField]
    AudioClip clipItem7;
    [SerializeField]
    Item7 item7Script;

    void FinishGun()
    {
        item7Script.FinishGun();
    }
    void Vibrate()
    {
        Camera.main.gameObject.GetComponent<VibrateCamera>().ActionVibrate(40);
    }
    void CallSoundPlaySingle()
    {
        SoundManager.instan.PlaySingle(clipItem7);
    }
}
