// Stand-in for the Unity engine: Time (simulated frame clock; the Host advances it).
namespace UnityEngine
{
    public static class Time
    {
        private static float scale = 1f;

        // Kept in double so that waits of whole seconds end on the expected frame.
        internal static double timeD;
        internal static double unscaledTimeD;

        public static float time { get { return (float)timeD; } }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get { return (float)unscaledTimeD; } }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get { return (float)unscaledTimeD; } }
        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get { return scale; }
            set { scale = value < 0f ? 0f : value; }
        }

        internal static void HostAdvance(float frame)
        {
            unscaledDeltaTime = frame;
            unscaledTimeD += frame;
            deltaTime = frame * scale;
            timeD += deltaTime;
            frameCount++;
        }
    }
}
