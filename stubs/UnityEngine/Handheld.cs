// Stand-in for the Unity engine: Handheld (the device's vibrator, which prints a line).
namespace UnityEngine
{
    public static class Handheld
    {
        public static void Vibrate()
        {
            Host.Out.WriteLine("Vibrate");
        }
    }
}
