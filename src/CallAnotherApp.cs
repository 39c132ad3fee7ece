/*
 * Launches another Android app by package name through the Unity player's current activity, and
 * opens a URL instead when the app can't be launched.
 */
using UnityEngine;

public class CallAnotherApp : MonoBehaviour
{
    void Update()
    {
    }

    public static void OpenApp(string nameID, string url)
    {
        bool lookupFailed = false;
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
        AndroidJavaObject launchIntent = null;
        try
        {
            // Android returns null when the package has no launch intent; a thrown Java exception
            // is handled the same way and leads to the URL.
            launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", nameID);
        }
        catch (System.Exception)
        {
            lookupFailed = true;
        }
        if (lookupFailed || launchIntent == null)
        {
            Application.OpenURL(url);
        }
        else
        {
            currentActivity.Call("startActivity", launchIntent);
        }
        // The Java references are released on both paths, after the launch or the URL call.
        UnityPlayer.Dispose();
        currentActivity.Dispose();
        packageManager.Dispose();
        if (launchIntent != null)
        {
            launchIntent.Dispose();
        }
    }
}
