using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    /// One live T for the whole run: the first instance survives scene loads, later copies destroy
    /// their own objects.
    /// </summary>
    public class UnitySingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        /// <summary>
        /// A destroyed instance compares equal to null, so it is looked up again, and created on a
        /// new object when none is in the scene.
        /// </summary>
        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                    if (instance == null)
                    {
                        instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    }
                }
                return instance;
            }
        }

        protected virtual void Awake()
        {
            if (instance == null || instance == this)
            {
                instance = this as T;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
