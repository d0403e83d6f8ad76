// Part of a plain stand-in for the Unity engine, written from what the scripts call.
namespace UnityEngine
{
    /// <summary>Frame time. The host sets each frame's length (Engine.Step); timeScale 0 stops game time.</summary>
    public static class Time
    {
        static float scale = 1f;

        internal static double timeExact;       // game (scaled) time, kept in double so waits come out even
        internal static double unscaledExact;
        internal static double levelLoadTime;

        public static float time { get { return (float)timeExact; } }
        public static float unscaledTime { get { return (float)unscaledExact; } }
        public static float realtimeSinceStartup { get { return (float)unscaledExact; } }
        public static float timeSinceLevelLoad { get { return (float)(timeExact - levelLoadTime); } }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedTime { get { return time; } }
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get { return scale; }
            set { scale = value < 0f ? 0f : value; }
        }

        internal static void BeginFrame(float dt)
        {
            if (dt < 0f) dt = 0f;
            unscaledDeltaTime = dt;
            deltaTime = dt * scale;
            unscaledExact += dt;
            timeExact += deltaTime;
            frameCount++;
        }

        internal static void Reset()
        {
            scale = 1f;
            timeExact = 0;
            unscaledExact = 0;
            levelLoadTime = 0;
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
            frameCount = 0;
            fixedDeltaTime = 0.02f;
        }
    }
}
