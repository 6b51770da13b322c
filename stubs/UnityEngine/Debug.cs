// Part of the plain stand-in for the Unity game engine (not the engine): Debug writes to
// EngineHost.Log (and the console when EngineHost.EchoLog is set); nothing is drawn.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => EngineHost.AddLog(message == null ? "Null" : message.ToString());
        public static void LogError(object message) => EngineHost.AddLog(message == null ? "Null" : message.ToString());

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }
}
