// Part of the plain stand-in for the Unity game engine (not the engine): Screen, sized by
// EngineHost.SetScreen (1080x1920 at the start).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width => EngineHost.screenWidth;
        public static int height => EngineHost.screenHeight;
    }
}
