// Stand-in for Unity's Time, Debug, Application, RuntimePlatform and the script attributes.
using System;

namespace UnityEngine
{
    // Set by Engine.Tick.
    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static int frameCount;
    }

    // Debug.Log goes to stderr only when the environment variable UNITY_LOG is 1; errors always do.
    public static class Debug
    {
        public static void Log(object message)
        {
            if (Environment.GetEnvironmentVariable("UNITY_LOG") == "1") Console.Error.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            if (Environment.GetEnvironmentVariable("UNITY_LOG") == "1") Console.Error.WriteLine("Warning: " + message);
        }

        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);

        public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
    }

    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11
    }

    public static class Application
    {
        // Set by Quit; the start program then broadcasts OnApplicationQuit and stops.
        public static bool quitRequested;

        public static RuntimePlatform platform => RuntimePlatform.Android;

        public static void Quit() => quitRequested = true;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }

    // A private field JsonUtility and Instantiate treat like a public one.
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
