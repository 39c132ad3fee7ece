// Stand-in for the Unity engine: Application (platform, reachability, OpenURL, Quit, level loading).
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        IPhonePlayer = 8,
        Android = 11,
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2,
    }

    public static class Application
    {
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        // The device has a network route; whether the internet answers is WWW's matter.
        public static NetworkReachability internetReachability
        {
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        // The app's own files go beside the saved preferences.
        public static string persistentDataPath
        {
            get { return PlayerPrefs.Folder; }
        }

        public static int loadedLevel
        {
            get { return Host.activeSceneIndex; }
        }

        public static void LoadLevel(string name)
        {
            Host.RequestLoad(name);
        }

        public static void LoadLevel(int index)
        {
            Host.RequestLoad(Host.SceneName(index));
        }

        public static void OpenURL(string url)
        {
            Host.Out.WriteLine("OpenURL " + url);
        }

        public static void Quit()
        {
            Host.QuitRequested = true;
        }
    }
}
