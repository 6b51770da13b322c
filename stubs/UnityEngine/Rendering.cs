// Part of the plain stand-in for the Unity game engine: sprites, renderers, sound and effects as data, nothing drawn or played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text;
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
    }

    public class Animation : Component
    {
        public void Play()
        {
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public float volume = 1;

        public void Play()
        {
        }

        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            EngineHost.AddLog("Vibrate");
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

        /// <summary>
        /// A blank placeholder sprite named by its path, the same one for the same path.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            Sprite sprite;
            if (!sprites.TryGetValue(path, out sprite))
            {
                sprite = new Sprite();
                sprite.name = path;
                sprites[path] = sprite;
            }
            return sprite as T;
        }
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class SerializeField : System.Attribute
    {
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class HideInInspector : System.Attribute
    {
    }
}
