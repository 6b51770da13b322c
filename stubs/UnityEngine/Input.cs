// Part of the plain stand-in for the Unity game engine (not the engine): Input, Touch, TouchPhase
// and KeyCode. The host sets the input with EngineHost.PressKey, SetMouse, Click and SetTouches.
namespace UnityEngine
{
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => EngineHost.keysDown.Contains(key);

        // Only mouse button 0 exists.
        public static bool GetMouseButton(int button) => button == 0 && EngineHost.mouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && EngineHost.mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && EngineHost.mouseUp;

        public static Vector3 mousePosition => EngineHost.mousePosition;

        public static Touch[] touches => (Touch[])EngineHost.touches.Clone();
        public static int touchCount => EngineHost.touches.Length;
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        /// <summary>
        /// In screen pixels.
        /// </summary>
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum TouchPhase { Began, Moved, Ended, Canceled }

    public enum KeyCode { Escape = 27 }
}
