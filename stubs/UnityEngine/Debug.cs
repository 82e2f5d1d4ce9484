// Stand-in for UnityEngine's Debug (written from its callers, not Unity's code). Writes to standard output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// Comes from Engine.debugBuild, which the host sets and which starts false, not from the
        /// build type as in Unity.
        /// </summary>
        public static bool isDebugBuild { get { return Engine.debugBuild; } }

        public static void Log(object message)
        {
            Console.Out.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.Out.WriteLine("[Warning] " + message);
        }

        public static void LogError(object message)
        {
            Console.Out.WriteLine("[Error] " + message);
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            Console.Out.WriteLine("[Error] " + string.Format(format, args));
        }

        public static void LogException(Exception exception)
        {
            Console.Out.WriteLine("[Error] " + exception);
        }
    }
}
