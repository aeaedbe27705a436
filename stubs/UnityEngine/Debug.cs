// Stands in for the engine's UnityEngine.Debug (the log, written to the console) and UnityException.
using System;

namespace UnityEngine
{
    public sealed class Debug
    {
        static readonly object s_lock = new object();

        public static void Log(object message)
        {
            Write("LOG", message);
        }

        public static void LogWarning(object message)
        {
            Write("WARNING", message);
        }

        public static void LogError(object message)
        {
            Write("ERROR", message);
        }

        public static void LogException(Exception exception)
        {
            Write("EXCEPTION", exception);
        }

        static void Write(string level, object message)
        {
            lock (s_lock)
            {
                // Each level goes to standard output as one line with the frame count in front,
                // unlike Unity, which writes to its own log.
                Console.Out.WriteLine("[" + Time.frameCount + "] " + level + ": " + (message ?? "Null"));
                Console.Out.Flush();
            }
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }
}
