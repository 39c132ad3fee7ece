/*
 * Static shortcuts for leaderboards, interstitial ads, Facebook sharing and store or page links.
 * The leaderboard and ad calls forward to the GoogleServices and GoogleAds singletons, which must
 * exist before these methods run.
 */
using UnityEngine;

public class OnlineManager : MonoBehaviour
{
    public static void RankSubmitScore(string LEADERBOARD_ID, int score)
    {
        GoogleServices.instance.ReportScoreWithID(LEADERBOARD_ID, score);
    }

    public static void RankShow(string LEADERBOARD_ID)
    {
        GoogleServices.instance.ShowLeaderboardUI();
    }

    public static void IntertitisalShow()
    {
        Debug.Log("ShowShowGoogleAds");
        GoogleAds.instance.ShowInterstitial();
    }

    public static void MoreGame()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }

    public static void Share(string linkShare)
    {
        // Sharing a link needs no login; the result is only logged.
        Facebook.Unity.FB.ShareLink(new System.Uri(linkShare), callback: result => Debug.Log("Share: " + (result.Error ?? "done")));
    }

    public static void FaceBook()
    {
        // Prefers the Facebook app's page deep link when its package is installed, and otherwise
        // opens the web page.
        if (checkPackageAppIsPresent("com.facebook.katana"))
        {
            Application.OpenURL("fb://page/0000000000000000");
        }
        else
        {
            Application.OpenURL("https://www.facebook.com/SampleStudio");
        }
    }

    /// <summary>
    /// Walks the whole installed-package list from the Android PackageManager and returns true at
    /// the first entry whose packageName gives CompareTo 0; an empty list gives false.
    /// </summary>
    static bool checkPackageAppIsPresent(string package)
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
        // Flag 0 requests basic package info only, which is enough to read packageName.
        AndroidJavaObject packageList = packageManager.Call<AndroidJavaObject>("getInstalledPackages", 0);
        int n = packageList.Call<int>("size");
        for (int i = 0; i < n; i++)
        {
            AndroidJavaObject app = packageList.Call<AndroidJavaObject>("get", i);
            string packageName = app.Get<string>("packageName");
            // Each entry is disposed as soon as its name has been read, before the comparison.
            app.Dispose();
            if (packageName.CompareTo(package) == 0)
            {
                return true;
            }
        }
        return false;
    }
}
