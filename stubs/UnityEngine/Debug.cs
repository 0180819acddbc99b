// Stand-in for Unity's Debug: messages go to the console, logs and warnings to standard output,
// errors and exceptions to standard error, each with a prefix naming its kind.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Out.WriteLine("[Log] " + message);
        }

        public static void LogWarning(object message)
        {
            Console.Out.WriteLine("[Warning] " + message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("[Error] " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine("[Exception] " + exception);
        }
    }
}
