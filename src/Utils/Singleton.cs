using UnityEngine;

namespace Utils
{
    /// <summary>
    /// Plain singleton: the instance is created on first use.
    /// </summary>
    public class Singleton<T> where T : class, new()
    {
        private static T _instance;

        public static T instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new T();
                }
                return _instance;
            }
        }
    }

    /// <summary>
    /// Singleton of an existing type that does not derive from it.
    /// </summary>
    public class SingletonInstance<T> : Singleton<T> where T : class, new()
    {
    }

    /// <summary>
    /// Component singleton: the live one in the scene, or a new GameObject named after T.
    /// </summary>
    public class SingletonObject<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;

        public static T instance
        {
            get
            {
                if (!_instance)
                {
                    _instance = FindObjectOfType<T>();
                    if (!_instance)
                    {
                        _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    }
                }
                return _instance;
            }
        }
    }
}
