// Part of the plain stand-in for the Unity game engine: an orthographic camera looking along +z.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>
        /// The first live camera tagged "MainCamera", else the first live camera.
        /// </summary>
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Camera camera in EngineHost.Live<Camera>())
                {
                    if (camera.tag == "MainCamera")
                        return camera;
                    if (first == null)
                        first = camera;
                }
                return first;
            }
        }

        /// <summary>
        /// The world point under a screen point (pixels from the bottom left), at the camera's z
        /// plus the screen point's z.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float aspect = (float)Screen.width / Screen.height;
            Vector3 cam = transform.position;
            return new Vector3(cam.x + (position.x / Screen.width * 2 - 1) * orthographicSize * aspect,
                cam.y + (position.y / Screen.height * 2 - 1) * orthographicSize, cam.z + position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, 0));
            return new Ray(origin, new Vector3(0, 0, 1));
        }
    }
}
