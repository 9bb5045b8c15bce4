// Stand-in for UnityEngine.Application, Screen, Resources, Debug, Random and the small enums and
// attributes the scripts use. The paths are settings the host fills (Engine.SetPaths).
using System;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        internal static string persistentDataPathValue = ".";
        internal static string streamingAssetsPathValue = "StreamingAssets";
        internal static string dataPathValue = ".";
        public static string loadedLevelName = "";
        public static int targetFrameRate = -1;
        /// <summary>
        /// Reachability is a fixed value in this stub, unlike Unity, which reports the device's
        /// current network.
        /// </summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static string persistentDataPath { get { return persistentDataPathValue; } }
        public static string streamingAssetsPath { get { return streamingAssetsPathValue; } }
        public static string dataPath { get { return dataPathValue; } }

        public static RuntimePlatform platform
        {
            get
            {
                if (OperatingSystem.IsWindows()) return RuntimePlatform.WindowsPlayer;
                if (OperatingSystem.IsMacOS()) return RuntimePlatform.OSXPlayer;
                return RuntimePlatform.LinuxPlayer;
            }
        }

        public static void LoadLevel(string name) { Engine.LoadLevel(name); }

        public static void Quit()
        {
            Engine.BroadcastToAll("OnApplicationQuit");
            Engine.QuitRequested = true;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 960 by 640 here, whereas Unity reports the real screen or
        /// window size.
        /// </summary>
        public static int width { get { return 960; } }
        public static int height { get { return 640; } }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            Object asset;
            return Engine.resources.TryGetValue(path, out asset) ? asset : null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Random
    {
        /// <summary>
        /// The random generator is seeded with 0, so every run repeats the same sequence unless
        /// InitState is called. Unity seeds it differently at each start.
        /// </summary>
        private static System.Random random = new System.Random(0);

        public static void InitState(int seed) { random = new System.Random(seed); }
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
    }

    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }
}
