// Stand-in for UnityEngine.Time: simulated time at a fixed 60 frames a second, scaled by timeScale;
// realtimeSinceStartup counts frames whatever the scale.
namespace UnityEngine
{
    public static class Time
    {
        internal static double scaled;
        internal static double unscaled;
        internal static float delta;
        internal static bool inFixedStep;
        public static float timeScale = 1f;
        public static int frameCount;

        public static float deltaTime { get { return inFixedStep ? Engine.FixedTime * timeScale : delta; } }
        public static float fixedDeltaTime { get { return Engine.FixedTime; } }
        public static float realtimeSinceStartup { get { return (float)unscaled; } }
        public static float unscaledDeltaTime { get { return Engine.FrameTime; } }

        internal static void Reset()
        {
            scaled = 0;
            unscaled = 0;
            delta = 0f;
            timeScale = 1f;
            frameCount = 0;
        }
    }
}
