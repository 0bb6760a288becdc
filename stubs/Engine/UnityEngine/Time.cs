// Stand-in for UnityEngine.Time: advanced by PlayerLoop.Tick.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; } = 1f / 60;
        public static float time { get; internal set; }
        /// <summary>
        /// The same as time here, not wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup => time;
        public static int frameCount { get; internal set; }
    }
}
