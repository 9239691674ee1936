using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Singleton MonoBehaviour: the instance that woke last, else one made on a new GameObject.
    /// </summary>
    public class TMonoSingleton<T> : MonoBehaviour where T : TMonoSingleton<T>
    {
        private static T s_Instance;

        public static T S
        {
            get { return s_Instance ?? new GameObject(typeof(T).Name).AddComponent<T>(); }
        }

        private void Awake()
        {
            s_Instance = (T)this;
        }
    }
}
