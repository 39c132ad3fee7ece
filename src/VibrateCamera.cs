/*
 * Shakes a camera transform. ActionVibrate is ignored while isVibrate is set. Vibrate jitters
 * local x and y by up to ±0.03, numberVib times, then restores the start position. It clears
 * isVibrate one second later, which acts as a cooldown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VibrateCamera : MonoBehaviour
{
    [SerializeField]
    private Transform transCameraVibrate;

    public bool isVibrate;

    public void ActionVibrate(int numberVib = 10)
    {
        if (isVibrate == false)
        {
            StartCoroutine(Vibrate(numberVib));
        }
    }

    private IEnumerator Vibrate(int numberVib = 10)
    {
        isVibrate = true;

        int count = 0;

        float rd = 0.03f;

        Vector3 posCamera = transCameraVibrate.localPosition;

        while (count < numberVib) // 10
        {
            count++;

            transCameraVibrate.localPosition = new Vector3(posCamera.x + Random.Range(-rd, rd), posCamera.y + Random.Range(-rd, rd), posCamera.z);

            yield return new WaitForSeconds(0.01f);
        }

        // Cancelling first keeps only one reset pending.
        CancelInvoke("SetOffVibrate");
        Invoke("SetOffVibrate", 1f);

        transCameraVibrate.localPosition = posCamera;
    }

    private void SetOffVibrate()
    {
        isVibrate = false;
    }
}
