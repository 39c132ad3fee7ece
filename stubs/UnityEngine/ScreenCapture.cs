// Stand-in for the Unity engine: ScreenCapture (the shot of a screen that draws nothing: a blank PNG).
using System.IO;

namespace UnityEngine
{
    public static class ScreenCapture
    {
        // A relative file name goes under Application.persistentDataPath, as on the device.
        public static void CaptureScreenshot(string filename)
        {
            string path = Path.IsPathRooted(filename) ? filename : Path.Combine(Application.persistentDataPath, filename);
            string dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir))
            {
                Directory.CreateDirectory(dir);
            }
            File.WriteAllBytes(path, BlankPng.Encode(Screen.width, Screen.height));
        }
    }
}
