// Part of the plain stand-in for the Unity game engine (not the engine): Time, advanced by
// EngineHost.Frame.
namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Seconds since the start: the sum of the frames' steps.
        /// </summary>
        public static float time => (float)EngineHost.time;

        public static float deltaTime => EngineHost.deltaTime;
    }
}
