/*
 * Starts the Facebook SDK and freezes Time.timeScale while the SDK hides Unity, restoring it
 * afterwards. When setup finishes, a session that is already logged in is passed on to AdMobClass.
 */
using Facebook.Unity;
using UnityEngine;

public class FBInit : MonoBehaviour
{
    public static void InitFB()
    {
        FB.Init(onInitComplete, onHideUnity);
    }

    private static void onHideUnity(bool isUnityShown)
    {
        if (isUnityShown)
        {
            // Resume Game;
            Time.timeScale = 1;
        }
        else
        {
            // Pause Game;
            Time.timeScale = 0;
        }
    }

    private static void onInitComplete()
    {
        if (FB.IsLoggedIn)
        {
            MonoBehaviour.print("fb is logged in");
			AdMobClass.instan.SubmitFace();
        }
        else
        {
            MonoBehaviour.print("fb is not logged in");
        }
    }
}
