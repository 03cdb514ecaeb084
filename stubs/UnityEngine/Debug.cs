// Stand-in for Unity's UnityEngine.Debug: messages go to standard output, warnings and errors prefixed "[warning] " and
// "[error] "; an exception is printed with its stack.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(Text(message));
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("[warning] " + Text(message));
        }

        public static void LogError(object message)
        {
            Console.WriteLine("[error] " + Text(message));
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine("[error] " + exception);
        }

        private static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }
    }
}
