using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Shares the game's link with a picture through the device's share sheet (an Android ACTION_SEND
/// intent).
/// </summary>
public class GeneralSharing : MonoBehaviour
{
    public static GeneralSharing instan;
    const string fileScreenShot = "screenshot.png";

    void Awake()
    {
        if (instan == null)
        {
            instan = this;
        }
    }

    /// <summary>
    /// imagePath is a PNG file; null takes a shot of the screen as it is now.
    /// </summary>
    public void OnShareTextWithImage(string imagePath)
    {
        StartCoroutine(ShareTextWithImage(imagePath));
    }

    IEnumerator ShareTextWithImage(string imagePath)
    {
        if (imagePath == null)
        {
            imagePath = Path.Combine(Application.persistentDataPath, fileScreenShot);
            if (File.Exists(imagePath))
            {
                File.Delete(imagePath);
            }
            ScreenCapture.CaptureScreenshot(fileScreenShot);
            // The shot is written after the frame is drawn; a second at most is waited for it.
            float timeOut = Time.realtimeSinceStartup + 1;
            do
            {
                yield return new WaitForEndOfFrame();
            } while (!File.Exists(imagePath) && Time.realtimeSinceStartup < timeOut);
        }
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", intentClass.GetStatic<string>("ACTION_SEND"));
        intent.Call<AndroidJavaObject>("setType", "image/png");
        intent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), GameData.linkShareAndroid);
        AndroidJavaObject uri = new AndroidJavaClass("android.net.Uri").CallStatic<AndroidJavaObject>("parse", "file://" + imagePath);
        intent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uri);
        AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intent);
    }
}
