// Part of a plain stand-in for the Unity engine, written from what the scripts call.
namespace UnityEngine
{
    /// <summary>Frame time. The host sets each frame's length (Engine.Step); timeScale 0 stops game time.</summary>
    public static class Time
    {
        static float scale = 1f;

        internal static double timeExact;       // game (scaled) time, kept in double so waits come out even

        public static float time { get { return (float)timeExact; } }
        public static float deltaTime { get; private set; }

        public static float timeScale
        {
            get { return scale; }
            set { scale = value < 0f ? 0f : value; }
        }

        internal static void BeginFrame(float dt)
        {
            if (dt < 0f) dt = 0f;
            deltaTime = dt * scale;
            timeExact += deltaTime;
        }

        internal static void Reset()
        {
            scale = 1f;
            timeExact = 0;
            deltaTime = 0f;
        }
    }
}
