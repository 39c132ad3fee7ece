// Stand-in for the Unity engine: Debug (log lines go to Host.Out).
namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// Every level prints the same bare line here. Unity records the log type and stack trace
        /// and ties the line to the context object, which this stub ignores.
        /// </summary>
        private static void Write(object message)
        {
            Host.Out.WriteLine(message == null ? "Null" : message.ToString());
        }

        public static void Log(object message)
        {
            Write(message);
        }

        public static void Log(object message, Object context)
        {
            Write(message);
        }

        public static void LogWarning(object message)
        {
            Write(message);
        }

        public static void LogWarning(object message, Object context)
        {
            Write(message);
        }

        public static void LogError(object message)
        {
            Write(message);
        }

        public static void LogError(object message, Object context)
        {
            Write(message);
        }
    }
}
