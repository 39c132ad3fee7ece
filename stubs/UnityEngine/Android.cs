// Stand-in for the Unity engine: AndroidJavaClass/AndroidJavaObject (a device with no other app installed).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message)
        {
        }
    }

    // A pretend Java object: it knows its class, how it was made and what was set on it (an Intent's
    // action, type and extras), which is what a started activity prints.
    public class AndroidJavaObject : IDisposable
    {
        private readonly string className;
        private readonly string origin;
        private readonly List<string> settings = new List<string>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            origin = className + "(" + Join(args) + ")";
        }

        private AndroidJavaObject(string className, string origin)
        {
            this.className = className;
            this.origin = origin;
        }

        public void Call(string methodName, params object[] args)
        {
            // Prints the intent instead of starting an activity.
            if (methodName == "startActivity")
            {
                Host.Out.WriteLine("startActivity " + Join(args));
                return;
            }
            Call<AndroidJavaObject>(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            object result;
            switch (methodName)
            {
                case "getPackageManager":
                    result = new AndroidJavaObject("android.content.pm.PackageManager", "packageManager");
                    break;
                case "getInstalledPackages":
                    result = new AndroidJavaObject("java.util.List", "[]");
                    break;
                case "getLaunchIntentForPackage":
                    result = null;
                    break;
                case "size":
                    result = 0;
                    break;
                case "get":
                    throw new AndroidJavaException("java.lang.IndexOutOfBoundsException: Index: " + Join(args) + ", Size: 0");
                // Any other method name succeeds here, while the real object throws
                // AndroidJavaException for a method Java lacks.
                default:
                    if (className == "android.content.Intent")
                    {
                        // Intent's setters return the Intent itself.
                        settings.Add(methodName + "(" + Join(args) + ")");
                        result = this;
                    }
                    else
                    {
                        result = typeof(T) == typeof(AndroidJavaObject)
                            ? new AndroidJavaObject("java.lang.Object", origin + "." + methodName + "(" + Join(args) + ")")
                            : null;
                    }
                    break;
            }
            return result is T ? (T)result : default(T);
        }

        /// <summary>
        /// Every field reads as default(T) here, while the real object reads the Java field.
        /// </summary>
        public T Get<T>(string fieldName)
        {
            return default(T);
        }

        public T GetStatic<T>(string fieldName)
        {
            object result = null;
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
            {
                result = new AndroidJavaObject("android.app.Activity", "currentActivity");
            }
            else if (typeof(T) == typeof(string))
            {
                result = ConstantName(fieldName);
            }
            else if (typeof(T) == typeof(AndroidJavaObject))
            {
                result = new AndroidJavaObject("java.lang.Object", className + "." + fieldName);
            }
            return result is T ? (T)result : default(T);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            CallStatic<AndroidJavaObject>(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            object result = null;
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                string made = className == "android.net.Uri" && methodName == "parse" ? Join(args) : className + "." + methodName + "(" + Join(args) + ")";
                result = new AndroidJavaObject("java.lang.Object", made);
            }
            return result is T ? (T)result : default(T);
        }

        /// <summary>
        /// Releases nothing, while the real Dispose frees the Java reference.
        /// </summary>
        public void Dispose()
        {
        }

        public override string ToString()
        {
            return settings.Count == 0 ? origin : origin + " " + string.Join(" ", settings);
        }

        // Android's string constants: Intent.ACTION_SEND is "android.intent.action.SEND" and so on.
        private static string ConstantName(string field)
        {
            if (field.StartsWith("ACTION_", StringComparison.Ordinal))
            {
                return "android.intent.action." + field.Substring(7);
            }
            if (field.StartsWith("EXTRA_", StringComparison.Ordinal))
            {
                return "android.intent.extra." + field.Substring(6);
            }
            return field;
        }

        private static string Join(object[] args)
        {
            if (args == null)
            {
                return "";
            }
            var parts = new List<string>();
            foreach (object a in args)
            {
                parts.Add(a == null ? "null" : Convert.ToString(a, CultureInfo.InvariantCulture));
            }
            return string.Join(", ", parts);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
